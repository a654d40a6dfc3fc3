// Replacement for the UIToolkit sprite UI library: slider, knob, progress bar.
using System;
using UnityEngine;

public enum UISliderLayout
{
    Horizontal
}

/// <summary>A track whose value (0..1) follows the touch's x along it; its knob sprite shows the value.</summary>
public class UISlider : UITouchableSprite
{
    private UISprite knob;
    private float current;

    public bool continuous;

    public event Action<UISlider, float> onChange;

    public float value
    {
        get { return current; }
        set
        {
            current = Math.Max(0f, Math.Min(1f, value));
            Vector3 p = position;
            knob.position = new Vector3(p.x + current * width - knob.width / 2f, p.y - (height - knob.height) / 2f, knob.position.z);
        }
    }

    public override bool hidden
    {
        get { return base.hidden; }
        set
        {
            base.hidden = value;
            knob.hidden = value;
        }
    }

    internal override bool keepsTouch
    {
        get { return true; }
    }

    public static UISlider myCreate(UIToolkit manager, string knobFilename, string trackFilename, int xPos, int yPos, UISliderLayout layout, int depth, int knobDepth)
    {
        UISlider slider = setUp(new UISlider(), manager, trackFilename, xPos, yPos, depth);
        slider.knob = setUp(new UISprite(), manager, knobFilename, xPos, yPos, knobDepth);
        slider.knob.parentUIObject = slider;
        slider.value = 0f;
        return slider;
    }

    /// <summary>Sets the value from the touch; fires onChange when it ends, and as it moves if continuous.</summary>
    internal override void onTouch(Touch touch, Vector2 point)
    {
        if (touch.phase == TouchPhase.Canceled)
        {
            return;
        }
        float left = kit.transform.position.x + position.x;
        value = width > 0f ? (point.x - left) / width : 0f;
        bool fire = touch.phase == TouchPhase.Ended || (continuous && touch.phase == TouchPhase.Moved);
        if (fire && onChange != null)
        {
            onChange(this, current);
        }
    }
}

public class UIKnob : UITouchableSprite
{
}

/// <summary>Keeps `value`; with resizeTextureOnChange it is drawn value x its width wide.</summary>
public class UIProgressBar : UISprite
{
    public float value;
    public bool resizeTextureOnChange;

    internal override Vector2 drawnSize
    {
        get { return resizeTextureOnChange ? new Vector2(size.x * Math.Max(0f, Math.Min(1f, value)), size.y) : size; }
    }

    public static UIProgressBar create(UIToolkit manager, string filename, int xPos, int yPos, bool rightToLeft, int depth)
    {
        return setUp(new UIProgressBar(), manager, filename, xPos, yPos, depth);
    }
}
