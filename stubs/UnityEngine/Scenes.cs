// Stand-in for the engine's (Unity's) scene manager: scenes are not written; the host names the scene list
// and builds each scene's objects when it loads.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static Scene? pending;

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneAt(int index) => active;

        static Scene ByIndex(int index) => new Scene { name = index >= 0 && index < Host.scenes.Count ? Host.scenes[index] : "", buildIndex = index };

        // Takes effect at the end of the frame, once however often it is called.
        public static void LoadScene(string sceneName) { if (pending == null) pending = new Scene { name = sceneName, buildIndex = Host.scenes.IndexOf(sceneName) }; }
        public static void LoadScene(int sceneBuildIndex) { if (pending == null) pending = ByIndex(sceneBuildIndex); }

        internal static void Reset() { active = new Scene { name = "", buildIndex = -1 }; pending = null; }

        // Objects not kept by DontDestroyOnLoad go; the host builds the new scene's objects.
        internal static void FinishLoad()
        {
            if (pending == null) return;
            Scene next = pending.Value;
            pending = null;
            foreach (GameObject g in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList())
                Engine.DestroyNow(g);
            active = next;
            Host.loaded.Add(next.name);
            Host.sceneBuilder?.Invoke(next.name);
            // A new object that destroys itself in Awake (a duplicate of a kept one) is gone before its first frame.
            foreach (Object o in Engine.pendingDestroy.ToList()) { Engine.pendingDestroy.Remove(o); Engine.DestroyNow(o); }
        }

        internal static void Open(string name) => active = new Scene { name = name, buildIndex = Host.scenes.IndexOf(name) };
    }
}
