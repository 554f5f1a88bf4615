// Stand-in for NGUI's widgets (NGUI): UIRect, UIWidget, UILabel, sprites, textures, progress bars, NGUIText. Art is not drawn; they hold their state.
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
    }
}

public class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
    public int width = 100;

    /// <summary>
    /// Snaps the position to whole pixels and the scale to 1 (keeping its sign), as NGUI's UIWidget does.
    /// </summary>
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
    }
}

public class UILabel : UIWidget
{
    // The text as NGUI's label serializes it; the text property keeps "" for null, as NGUI's does.
    public string mText = "";
    public int fontSize = 20;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>
    /// The size the text takes on screen: each character half the font size wide, one line high.
    /// </summary>
    public Vector2 printedSize
    {
        get { return new Vector2(text.Length * fontSize / 2f, fontSize); }
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
    }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIProgressBar : UIWidget
{
    public float value;
}

public class UISlider : UIProgressBar
{
}
