using UnityEngine;

/// <summary>
/// The colour gradient on a label (the pluses and titles); GradientColor, reached through
/// SendMessage, sets the colour that it shades towards.
/// </summary>
public class Gradienta : MonoBehaviour
{
    public Color TintColor = Color.white;

    public void GradientColor(Color NewColor)
    {
        TintColor = NewColor;
    }
}
