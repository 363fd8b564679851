// Stand-in for the engine's (Unity's) event system: it only remembers the selected object; clicks are
// delivered by calling the handlers, as a test or the example does.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem currentValue;

        public static EventSystem current
        {
            get => currentValue ? currentValue : currentValue = new GameObject("EventSystem").AddComponent<EventSystem>();
            set => currentValue = value;
        }

        public GameObject currentSelectedGameObject { get; set; }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }
}

// Namespaces that some scripts import without using a member of them.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
