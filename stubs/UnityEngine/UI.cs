// Stand-in for Unity's UI components (the engine is not rebuilt here): they keep what the game sets.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture2D texture;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    /// <summary>
    /// This Button has no onClick event and never responds to clicks, unlike Unity's Button.
    /// </summary>
    public class Button : Selectable { }

    public class Outline : Behaviour
    {
        public Color effectColor;
    }

    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio = 1;
    }
}
