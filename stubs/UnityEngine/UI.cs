// Stand-in for the Unity engine's UI components: a Text shows its text, an Image its fill and sprite.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }
}
