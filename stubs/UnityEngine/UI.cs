// Stand-in for Unity's UI components (UnityEngine.UI) that the game's scripts use: they hold their
// values and draw nothing.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}
