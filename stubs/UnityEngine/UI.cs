// Stand-in for the Unity engine: the UI components, pointer events and scene loading.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1);
    }

    public class InputField : Behaviour
    {
        /// <summary>
        /// The field that takes typed text, as Unity's event system keeps it.
        /// </summary>
        public static InputField Focused { get; internal set; }

        public string text = string.Empty;

        public void Select() => Focused = this;
        public void ActivateInputField() => Focused = this;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent
        {
            private readonly List<System.Action> listeners = new List<System.Action>();

            public void AddListener(System.Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 pressPosition;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The host registers a builder for each scene name; it stands for the scene file.
        /// </summary>
        public static readonly Dictionary<string, System.Action> Scenes = new Dictionary<string, System.Action>();

        internal static string pending;

        // At the end of the frame the scene's objects are destroyed and the named scene is built.
        public static void LoadScene(string sceneName)
        {
            if (!Scenes.ContainsKey(sceneName))
                throw new System.ArgumentException("Scene '" + sceneName + "' is not in the build's scene list");
            pending = sceneName;
        }
    }
}
