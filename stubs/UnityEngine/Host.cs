// Stand-in only: the host part that plays the engine for a test or the example. It builds objects, names the
// scene list, sets keys for the next frame, delivers trigger contacts as physics would and steps frames.
// src/ never calls it.
using System;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<string> scenes = new List<string>();
        internal static Action<string> sceneBuilder;
        internal static Func<Vector3, Vector3, NavMeshPathStatus> pathStatus = (from, to) => NavMeshPathStatus.PathComplete;

        // The scenes loaded so far, in order.
        public static readonly List<string> loaded = new List<string>();
        public static bool echoLog;

        // What a script threw, logged as the engine does; the frame went on.
        public static IReadOnlyList<string> Errors => Engine.errors;

        // A clean engine: no objects, time 0, time scale 1, no keys, empty prefs, default settings, seeded random.
        public static void Reset(int seed = 1)
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Screen.Reset();
            QualitySettings.Reset();
            RenderSettings.Reset();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            SceneManager.Reset();
            scenes.Clear();
            loaded.Clear();
            sceneBuilder = null;
            pathStatus = (from, to) => NavMeshPathStatus.PathComplete;
            EventSystem.current = null;
            Debug.lines.Clear();
            Application.openedURLs.Clear();
            Shader.Reset();
            Random.InitState(seed);
        }

        // The build's scene list, the builder of each scene's objects, and the scene open now.
        public static void Scenes(Action<string> builder, params string[] names)
        {
            scenes.Clear();
            scenes.AddRange(names);
            sceneBuilder = builder;
        }

        public static void OpenScene(string name) => SceneManager.Open(name);

        // Which status the paths from one point to another get.
        public static void Paths(Func<Vector3, Vector3, NavMeshPathStatus> status) => pathStatus = status;

        public static void AddShader(string name) => Shader.known.Add(name);

        // An object to fill as a scene would: inactive, so Awake runs on SetActive(true) once its fields are set;
        // with a parent, a child of it.
        public static GameObject Make(string name, string tag = "Untagged", bool active = true, GameObject parent = null)
        {
            var g = new GameObject(name) { tag = tag };
            if (parent != null) g.transform.parent = parent.transform;
            if (!active) g.SetActive(false);
            return g;
        }

        public static T Make<T>(string name, string tag = "Untagged") where T : Component => Make(name, tag).AddComponent<T>();

        // Keys for the next frame: Press is let go after one frame; Hold stays down until Release.
        public static void Press(KeyCode key) => Input.pressNext.Add(key);
        public static void Hold(KeyCode key) => Input.holdNext.Add(key);
        public static void Release(KeyCode key) => Input.releaseNext.Add(key);
        public static void Mouse(Vector3 position) => Input.mousePosition = position;

        // Two colliders start touching: enter at the next physics step, then stay at each one after.
        public static void Touch(Collider a, Collider b) =>
            Engine.contacts.Add(new Engine.Contact { a = a, b = b });

        // They part: exit at the next physics step.
        public static void Part(Collider a, Collider b)
        {
            foreach (Engine.Contact c in Engine.contacts)
                if (c.a == a && c.b == b || c.a == b && c.b == a) c.state = 2;
        }

        public static void Frame(float dt = 0.02f) => Engine.Frame(dt);

        public static void Frames(int count, float dt = 0.02f)
        {
            for (int i = 0; i < count; i++) Engine.Frame(dt);
        }

        // Frames of dt until the given seconds of real time have passed.
        public static void Run(float seconds, float dt = 0.02f)
        {
            int count = (int)Math.Round(seconds / dt);
            Frames(Math.Max(count, 1), dt);
        }
    }
}
