// Stand-in for the Unity engine's LayerMask: a layer bit mask; layers are named by the engine's built-in names and Layer8.. for the rest
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(s_builtin, layerName);
            if (i >= 0 && layerName.Length > 0) return i;
            return layerName != null && layerName.StartsWith("Layer") && int.TryParse(layerName.Substring(5), out i) && i < 32 ? i : -1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_builtin.Length ? s_builtin[layer] : "Layer" + layer; }
    }
}
