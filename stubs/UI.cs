// Stand-in for Unity's UI module (UnityEngine.UI): the two widgets that the game's scripts fill in.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

// UnityEngine.SceneManagement is only imported by UIManager and nothing in it is called; the empty
// internal class makes the namespace exist in the built library.
namespace UnityEngine.SceneManagement
{
    static class SceneManager { }
}
