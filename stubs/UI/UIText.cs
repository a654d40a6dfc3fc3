// Replacement for the UIToolkit sprite UI library: bitmap-font text and its instances.
using System;
using UnityEngine;

public enum UITextAlignMode
{
    Center
}

public enum UITextVerticalAlignMode
{
    Middle
}

public enum UITextLineWrapMode
{
    AlwaysHyphenate
}

/// <summary>A font in a toolkit that makes text instances; with no art every glyph has the placeholder size.</summary>
public class UIText
{
    internal static readonly Vector2 glyphSize = new Vector2(16f, 24f);

    public static int ASCII_LINEHEIGHT_REFERENCE = 24;

    private readonly UIToolkit manager;

    public UITextLineWrapMode wrapMode;
    public float lineSpacing = 1f;

    public UIText(UIToolkit manager, string fontFilename, string textureFilename)
    {
        this.manager = manager;
    }

    public UITextInstance addTextInstance(string text, float xPos, float yPos)
    {
        return addTextInstance(text, xPos, yPos, 1f, 1, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle);
    }

    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth)
    {
        return addTextInstance(text, xPos, yPos, scale, depth, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle);
    }

    /// <summary>The text's top-left corner goes (xPos, yPos) pixels from the top left.</summary>
    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth, Color color, UITextAlignMode alignMode, UITextVerticalAlignMode verticalAlignMode)
    {
        UITextInstance instance = new UITextInstance(scale);
        instance.text = text;
        instance.position = new Vector3(xPos, -yPos, depth);
        manager.addText(instance);
        return instance;
    }
}

/// <summary>A piece of text on screen: glyphs of the placeholder size, lines split on '\n'.</summary>
public class UITextInstance : UIObject
{
    private readonly float scale;

    public string text;

    internal UITextInstance(float scale)
    {
        this.scale = scale;
    }

    public float width
    {
        get { return layoutSize.x; }
    }

    public float height
    {
        get { return layoutSize.y; }
    }

    internal override Vector2 layoutSize
    {
        get
        {
            string[] lines = (text ?? string.Empty).Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new Vector2(longest * UIText.glyphSize.x * scale, lines.Length * UIText.glyphSize.y * scale);
        }
    }
}
