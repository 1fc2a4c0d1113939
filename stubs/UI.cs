// Stand-in for the Unity engine's UI, events and scene loading, and for the two Standard Assets
// types that the scripts use.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
    }

    // The host taps a button by invoking onClick.
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host builds the scene at the end of the frame.
        public static void LoadScene(string sceneName) => Host.next_scene = sceneName;
    }
}

// The namespace alone: no script uses its types.
namespace UnityEngine.EventSystems
{
    internal class EventSystem
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // On a desktop the cross-platform input hands on to Unity's input.
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
    }
}

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : UnityEngine.MonoBehaviour
    {
    }
}
