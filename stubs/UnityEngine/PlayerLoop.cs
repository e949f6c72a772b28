// Stand-in for the Unity engine: the player loop that the host runs once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The objects of the loaded scene, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects => Objects.Where(o => !o.destroyed);

        internal static IEnumerable<T> Active<T>() where T : Behaviour =>
            Objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled && !c.destroyed);

        /// <summary>
        /// Empties the scene and the engine's state, then builds the named scene.
        /// </summary>
        public static void LoadFirstScene(string sceneName)
        {
            Objects.ForEach(o => o.MarkDestroyed());
            Objects.Clear();
            PendingDestroy.Clear();
            SceneManager.pending = null;
            Input.Reset();
            Time.time = 0;
            Application.IsQuitting = false;
            InputField.Focused = null;
            SceneManager.Scenes[sceneName]();
        }

        /// <summary>
        /// One frame: Start once and Update for each enabled behaviour of an active object, then
        /// OnPreRender and OnPostRender around each enabled camera, then Destroy and LoadScene.
        /// </summary>
        public static void RunFrame()
        {
            // Each frame lasts exactly a sixtieth of a second here, while Unity measures the real
            // time of each frame.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;

            // Only Start, Update, OnPreRender and OnPostRender are ever sent; Awake, OnEnable,
            // FixedUpdate and LateUpdate, which Unity also sends, never run here.
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                Send(b, "Update");

            foreach (Camera camera in Active<Camera>().ToList())
            {
                MonoBehaviour[] onCamera = camera.gameObject.components.OfType<MonoBehaviour>().ToArray();
                foreach (MonoBehaviour b in onCamera)
                    Send(b, "OnPreRender");
                foreach (MonoBehaviour b in onCamera)
                    Send(b, "OnPostRender");
            }

            foreach (Object obj in PendingDestroy.ToList())
            {
                if (obj is GameObject go)
                {
                    go.MarkDestroyed();
                    go.transform.parent?.children.Remove(go.transform);
                }
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            PendingDestroy.Clear();
            Objects.RemoveAll(o => o.destroyed);
            Input.EndFrame();

            if (SceneManager.pending != null)
            {
                string scene = SceneManager.pending;
                SceneManager.pending = null;
                Objects.ForEach(o => o.MarkDestroyed());
                Objects.Clear();
                SceneManager.Scenes[scene]();
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            method?.Invoke(behaviour, null);
        }
    }
}
