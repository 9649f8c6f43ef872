/// <summary>
/// On the object tagged FadeObject: fades its full-screen image to black and back to clear.
/// </summary>
[System.Serializable]
public class FadingCanvasScript : UnityEngine.MonoBehaviour
{
    public float fadeTime = 0.25f;
    private float targetAlpha;
    private UnityEngine.UI.Image fade_Image;

    public virtual void Awake()
    {
        fade_Image = GetComponent<UnityEngine.UI.Image>();
    }

    public virtual void fadeOutCanvas()
    {
        targetAlpha = 1;
    }

    public virtual void fadeInCanvas()
    {
        targetAlpha = 0;
    }

    public virtual void Update()
    {
        float alpha = UnityEngine.Mathf.MoveTowards(fade_Image.color.a, targetAlpha, UnityEngine.Time.deltaTime / fadeTime);
        fade_Image.color = new UnityEngine.Color(0, 0, 0, alpha);
    }
}
