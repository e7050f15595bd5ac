// Stand-in for the Unity engine: the UI components the game sets (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
    }
}
