// Replacement for the UIToolkit sprite UI library: layouts that move the sprites added to them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A layout: a placeable parent of the sprites added to it.</summary>
public class UIAbstractContainer : UIObject
{
    public enum UIContainerAlignMode
    {
        Center
    }

    private protected readonly List<UISprite> children = new List<UISprite>();

    public UIContainerAlignMode alignMode;

    public void addChild(UISprite child)
    {
        child.parentUIObject = this;
        children.Add(child);
        layoutChildren();
    }

    public void setSize(float width, float height)
    {
        size = new Vector2(width, height);
    }

    public void beginUpdates()
    {
    }

    public void endUpdates()
    {
    }

    private protected virtual void layoutChildren()
    {
    }
}

/// <summary>Children stay where they were put, and move with the layout.</summary>
public class UIAbsoluteLayout : UIAbstractContainer
{
    /// <summary>The size becomes the bounding size of the children (0 x 0 without children).</summary>
    public void matchSizeToContentSize()
    {
        if (children.Count == 0)
        {
            return;
        }
        float left = float.MaxValue, right = float.MinValue, top = float.MinValue, bottom = float.MaxValue;
        foreach (UISprite child in children)
        {
            Vector3 p = child.position;
            left = Mathf.Min(left, p.x);
            right = Mathf.Max(right, p.x + child.layoutSize.x);
            top = Mathf.Max(top, p.y);
            bottom = Mathf.Min(bottom, p.y - child.layoutSize.y);
        }
        size = new Vector2(right - left, top - bottom);
    }
}

/// <summary>Children in a row, `spacing` apart from the layout's position, shifted by the scroll offset.</summary>
public class UIScrollableHorizontalLayout : UIAbstractContainer
{
    private int step;
    private float offset;

    public bool dontDoImplicitTouchScroll;

    public UIScrollableHorizontalLayout(int spacing)
    {
        step = spacing;
    }

    public int spacing
    {
        get { return step; }
        set
        {
            step = value;
            layoutChildren();
        }
    }

    /// <summary>Shifts the children to the offset at once (also when animated).</summary>
    public void scrollTo(int newOffset, bool animated)
    {
        offset = newOffset;
        layoutChildren();
    }

    private protected override void layoutChildren()
    {
        Vector3 p = position;
        for (int i = 0; i < children.Count; i++)
        {
            children[i].position = new Vector3(p.x + offset + i * step, p.y, children[i].position.z);
        }
    }
}

public class UIScrollableVerticalLayout : UIAbstractContainer
{
}
