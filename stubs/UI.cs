// Stand-in for Unity's UI, scene management and event system types that this project calls.

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Loads the scenes that the host registered with Host.RegisterScene, at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            Host.Load(sceneName, -1);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.Load(null, sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadAsync(sceneName, -1);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadAsync(null, sceneBuildIndex);
        }

        static AsyncOperation LoadAsync(string sceneName, int buildIndex)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName, buildIndex = buildIndex };
            Host.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Carries no data in this stub; Unity's version holds the pointer position, button and more.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
