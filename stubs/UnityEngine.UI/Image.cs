// Stand-in for UnityEngine.UI.Image: keeps what a scene would draw, draws nothing.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}
