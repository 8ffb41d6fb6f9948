// Stand-in for the Unity engine's UI components: a Text shows its text, an Image its fill and sprite.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0 to 1, as the engine keeps it.</summary>
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }

        public Sprite sprite;
    }
}
