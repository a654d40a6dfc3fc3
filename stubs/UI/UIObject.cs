// Replacement for the UIToolkit sprite UI library: the placeable base of sprites, texts and layouts.
using UnityEngine;

/// <summary>
/// Something placed in the 480 x 800 layout: x to the right, y negative downward, z the depth;
/// `position` is the top-left corner in toolkit space and composes through parentUIObject.
/// positionFrom* anchor to the parent's rect, or to the screen without a parent; the fractions are
/// of the 480 x 800 layout either way.
/// </summary>
public class UIObject
{
    internal const float LayoutWidth = 480f;
    internal const float LayoutHeight = 800f;

    internal UIToolkit kit;
    internal int order;
    internal Vector2 size;

    private UIObject parent;
    private Vector3 localPosition;
    private bool isHidden;

    public virtual bool hidden
    {
        get { return isHidden; }
        set { isHidden = value; }
    }

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    /// <summary>Like a Transform parent: setting it keeps the current position.</summary>
    public UIObject parentUIObject
    {
        get { return parent; }
        set
        {
            Vector3 world = position;
            parent = value;
            position = world;
        }
    }

    internal virtual Vector2 layoutSize
    {
        get { return size; }
    }

    /// <summary>The size positionFrom* anchors to: the parent's, or the screen's without a parent.</summary>
    private Vector2 area
    {
        get { return parent == null ? new Vector2(LayoutWidth, LayoutHeight) : parent.layoutSize; }
    }

    public void positionFromTopLeft(float percentFromTop, float percentFromLeft)
    {
        place(percentFromLeft * LayoutWidth, percentFromTop * LayoutHeight);
    }

    public void positionFromTopRight(float percentFromTop, float percentFromRight)
    {
        place(area.x - percentFromRight * LayoutWidth - layoutSize.x, percentFromTop * LayoutHeight);
    }

    public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft)
    {
        place(percentFromLeft * LayoutWidth, area.y - percentFromBottom * LayoutHeight - layoutSize.y);
    }

    public void positionFromBottomRight(float percentFromBottom, float percentFromRight)
    {
        place(area.x - percentFromRight * LayoutWidth - layoutSize.x, area.y - percentFromBottom * LayoutHeight - layoutSize.y);
    }

    /// <summary>Centred horizontally, then moved right by percentFromCenter of the width.</summary>
    public void positionFromTop(float percentFromTop, float percentFromCenter = 0f)
    {
        place((area.x - layoutSize.x) / 2f + percentFromCenter * LayoutWidth, percentFromTop * LayoutHeight);
    }

    /// <summary>The centre goes to the anchor's centre moved down and right by the fractions.</summary>
    public void positionFromCenter(float percentFromTop, float percentFromLeft)
    {
        place((area.x - layoutSize.x) / 2f + percentFromLeft * LayoutWidth, (area.y - layoutSize.y) / 2f + percentFromTop * LayoutHeight);
    }

    public void refreshPosition()
    {
    }

    public void refreshAnchorInformation()
    {
    }

    /// <summary>Puts the top-left corner (left, top) pixels from the anchor's top-left corner.</summary>
    private void place(float left, float top)
    {
        Vector3 anchor = parent == null ? Vector3.zero : parent.position;
        position = new Vector3(anchor.x + left, anchor.y - top, position.z);
    }
}

/// <summary>How far a touch area reaches past each edge, in pixels.</summary>
public struct UIEdgeOffsets
{
    internal int top;
    internal int left;
    internal int bottom;
    internal int right;

    public UIEdgeOffsets(int offset)
        : this(offset, offset, offset, offset)
    {
    }

    public UIEdgeOffsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }
}

/// <summary>An image's details; there is no art, so every image has the placeholder size.</summary>
public struct UITextureInfo
{
    public Vector2 sourceSize;
}
