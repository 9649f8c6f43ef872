// Stand-in for Unity's UI package (UnityEngine.UI): Text and Image as plain holders. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public Color color { get; set; } = Color.white;
    }
}
