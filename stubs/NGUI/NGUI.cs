// Stand-in for the NGUI widgets: a label holds its text and color, a sprite its name. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}
