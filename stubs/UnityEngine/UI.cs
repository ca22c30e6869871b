// Stand-in for the Unity engine: UnityEngine.UI's Text, Image and InputField, the RectTransform of a
// UI object, and UnityEngine.SceneManagement's SceneManager.
namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown = "";

        /// <summary>Given null, it keeps an empty string, as Unity's Text does.</summary>
        public string text
        {
            get { return shown; }
            set { shown = value ?? ""; }
        }
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = "";

        /// <summary>Gives the field the keyboard focus; the host's typing always goes to it.</summary>
        public void ActivateInputField()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Switches to the scene after the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.NextScene = sceneName;
        }
    }
}
