// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIAtlas, UISpriteAnimation); NGUI is not available here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Center }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public int height = 100;

    // alpha is color.a, as in NGUI
    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow }

    public string text = "";
    public int fontSize = 16;
    public int spacingX;
    public int spacingY;
    public Effect effectStyle = Effect.None;
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    float fFill = 1f;

    public float fillAmount
    {
        get { return fFill; }
        set { fFill = Mathf.Clamp01(value); }
    }

    // No atlas pixels here: only snaps the position to whole pixels.
    public void MakePixelPerfect()
    {
        Vector3 v = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), v.z);
    }
}

// Flip-book of an atlas's sprites; the atlas holds no frames here, so it only keeps its settings.
public class UISpriteAnimation : MonoBehaviour
{
    public bool pixelPerfect = true;
}
