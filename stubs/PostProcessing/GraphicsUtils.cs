// Stand-in for the Post Processing Stack's GraphicsUtils (outside code, not in this repo): only Destroy, which hands the object to the engine's Destroy.

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                UnityEngine.Object.Destroy(obj);
            }
        }
    }
}
