// Replacement for the UIToolkit sprite UI library: buttons and toggle buttons.
using System;
using UnityEngine;

/// <summary>Fires onTouchUp when a touch ends on it.</summary>
public class UIButton : UITouchableSprite
{
    public event Action<UIButton> onTouchUp;

    public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos = 0, int yPos = 0, int depth = 1)
    {
        return setUp(new UIButton(), manager, filename, xPos, yPos, depth);
    }

    internal override void onTouch(Touch touch, Vector2 point)
    {
        if (touch.phase == TouchPhase.Ended && onTouchUp != null)
        {
            onTouchUp(this);
        }
    }
}

/// <summary>Flips `selected` and fires onToggle when a touch ends on it; setting `selected` fires nothing.</summary>
public class UIToggleButton : UITouchableSprite
{
    private string selectedImage;

    public bool selected;

    public event Action<UIToggleButton, bool> onToggle;

    internal override string shownImage
    {
        get { return selected ? selectedImage : image; }
    }

    public static UIToggleButton create(UIToolkit manager, string filename, string selectedFilename, string highlightedFilename, int xPos = 0, int yPos = 0)
    {
        UIToggleButton button = setUp(new UIToggleButton(), manager, filename, xPos, yPos, 1);
        button.selectedImage = selectedFilename;
        return button;
    }

    internal override void onTouch(Touch touch, Vector2 point)
    {
        if (touch.phase == TouchPhase.Ended)
        {
            selected = !selected;
            if (onToggle != null)
            {
                onToggle(this, selected);
            }
        }
    }
}
