// Stand-in for the Spine runtime's Slot: a named slot of a skeleton and its tint, kept as set (nothing
// is drawn).
namespace Spine
{
    public class Slot
    {
        public string name;
        public float r = 1, g = 1, b = 1, a = 1;

        public Slot(string name)
        {
            this.name = name;
        }
    }
}
