/*
 * Lets callers create panels through the non-generic PanelFactoryBase, and OpenPanels bundles a
 * panel id, switch type and scene.
 */
namespace UI
{
	public abstract class PanelFactoryBase
	{
        public abstract PanelBase create();
	}

    public class PanelFactory<T> :PanelFactoryBase where T :PanelBase ,new()
    {
        public override PanelBase create()
        {
            // The new() constraint is what permits this parameterless construction.
            return new T();
        }
    }

    public class OpenPanels
    {
        public PanelID m_panelId;
        public SwitchPanelType m_switchType;
        public string m_scene;
    }
}
