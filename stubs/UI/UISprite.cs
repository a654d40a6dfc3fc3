// Replacement for the UIToolkit sprite UI library: plain and touchable sprites.
using UnityEngine;

/// <summary>An image in a toolkit; with no art it is just a name and a size.</summary>
public class UISprite : UIObject
{
    internal string image;

    public float width
    {
        get { return size.x; }
    }

    public float height
    {
        get { return size.y; }
    }

    /// <summary>The image name on screen.</summary>
    internal virtual string shownImage
    {
        get { return image; }
    }

    /// <summary>The drawn size, which a progress bar shrinks.</summary>
    internal virtual Vector2 drawnSize
    {
        get { return size; }
    }

    /// <summary>A sprite without a size takes the placeholder size of its image.</summary>
    public void setSpriteImage(string filename)
    {
        image = filename;
        if (size.x == 0f && size.y == 0f)
        {
            size = UIToolkit.placeholderSize;
        }
    }

    public void setSize(float width, float height)
    {
        size = new Vector2(width, height);
    }

    /// <summary>Adds the sprite to the toolkit with its image at (x, y) pixels from the top left.</summary>
    internal static T setUp<T>(T sprite, UIToolkit manager, string filename, int xPos, int yPos, int depth) where T : UISprite
    {
        manager.addSprite(sprite);
        sprite.setSpriteImage(filename);
        sprite.position = new Vector3(xPos, -yPos, depth);
        return sprite;
    }
}

/// <summary>A sprite that takes touches over its rect grown by normalTouchOffsets.</summary>
public class UITouchableSprite : UISprite
{
    public UIEdgeOffsets normalTouchOffsets;
    public UIEdgeOffsets highlightedTouchOffsets;
    public bool allowTouchBeganWhenMovedOver;

    /// <summary>A touch that begins here keeps coming here until it ends (the slider's drag).</summary>
    internal virtual bool keepsTouch
    {
        get { return false; }
    }

    /// <summary>Takes a touch; point is in layout pixels, x from the left and y from the top.</summary>
    internal virtual void onTouch(Touch touch, Vector2 point)
    {
    }
}
