// Stands in for NGUI's drawn widgets (UIWidget, UILabel, UIBasicSprite, UISprite, UITexture),
// the UIAtlas asset and UIPanel. Nothing is drawn; each keeps the values the game sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;

    /// <summary>
    /// There is no art to size to, so this changes nothing.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public NGUIText.Alignment alignment { get; set; }
    public int spacingX { get; set; }
    public Color effectColor { get; set; } = Color.black;
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = Color.white;
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
    /// <summary>
    /// Null until code sets it, so a reader can tell the names the game chose.
    /// </summary>
    public string spriteName { get; set; }
    public UIAtlas atlas { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    public bool fixedAspect { get; set; }
}

/// <summary>
/// A sprite sheet asset; none ship, so it holds nothing.
/// </summary>
public class UIAtlas : UnityEngine.Object
{
}

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
    public Vector2 clipOffset { get; set; }
}
