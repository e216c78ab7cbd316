// Stand-in for the NGUI UI library: components that hold what the scripts set and read.
// Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIPanel : MonoBehaviour
{
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
