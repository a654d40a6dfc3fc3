// Replacement for the UIToolkit sprite UI library: the toolkit behaviour that holds sprites and texts and hands them touches.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds sprites and texts; moving its transform moves them all. While enabled, its Update hands
/// each of the frame's touches to its own sprite if that sprite is the front-most visible
/// touchable one under the touch across all enabled toolkits.
/// </summary>
public class UIToolkit : MonoBehaviour
{
    internal static readonly Vector2 placeholderSize = new Vector2(128f, 128f);
    private const float LayoutWidth = UIObject.LayoutWidth;
    private const float LayoutHeight = UIObject.LayoutHeight;

    private static readonly List<UIToolkit> toolkits = new List<UIToolkit>();
    private static readonly Dictionary<int, UITouchableSprite> heldTouches = new Dictionary<int, UITouchableSprite>();
    private static int created;
    private static int resolvedFrame = -1;
    private static Touch[] frameTouches = new Touch[0];
    private static UITouchableSprite[] frameTargets = new UITouchableSprite[0];

    private readonly List<UISprite> sprites = new List<UISprite>();
    private readonly List<UITextInstance> texts = new List<UITextInstance>();

    public TextureDetails textureDetails { get; } = new TextureDetails();

    public Transform myTransform
    {
        get { return transform; }
    }

    /// <summary>Every image name answers with the placeholder size.</summary>
    public class TextureDetails
    {
        public bool TryGetValue(string name, out UITextureInfo info)
        {
            info = new UITextureInfo();
            info.sourceSize = placeholderSize;
            return true;
        }
    }

    public void addSprite(UISprite sprite)
    {
        register();
        sprite.kit = this;
        sprite.order = ++created;
        sprites.Add(sprite);
    }

    internal void addText(UITextInstance text)
    {
        register();
        text.kit = this;
        text.order = ++created;
        texts.Add(text);
    }

    public void DisableToolkit()
    {
        enabled = false;
    }

    public void EnableToolkit()
    {
        enabled = true;
    }

    void Awake()
    {
        register();
    }

    void Update()
    {
        register();
        if (resolvedFrame != Time.frameCount)
        {
            resolveTouches();
        }
        for (int i = 0; i < frameTouches.Length; i++)
        {
            if (frameTargets[i] != null && frameTargets[i].kit == this)
            {
                frameTargets[i].onTouch(frameTouches[i], toLayout(frameTouches[i]));
            }
        }
    }

    /// <summary>What is on screen: visible sprites and texts of enabled toolkits inside 480 x 800, in creation order.</summary>
    public static List<UIScreenItem> ScreenItems()
    {
        prune();
        List<UIScreenItem> items = new List<UIScreenItem>();
        foreach (UIToolkit kit in toolkits)
        {
            if (!kit.enabled)
            {
                continue;
            }
            foreach (UISprite sprite in kit.sprites)
            {
                if (!sprite.hidden && !string.IsNullOrEmpty(sprite.shownImage))
                {
                    add(items, sprite, sprite.shownImage, false, sprite is UITouchableSprite, sprite.drawnSize);
                }
            }
            foreach (UITextInstance text in kit.texts)
            {
                if (!text.hidden)
                {
                    add(items, text, text.text, true, false, text.layoutSize);
                }
            }
        }
        items.Sort((a, b) => a.order.CompareTo(b.order));
        return items;
    }

    private static void add(List<UIScreenItem> items, UIObject thing, string name, bool isText, bool touchable, Vector2 size)
    {
        Rect rect = screenRect(thing, size);
        bool shows = rect.width > 0f && rect.height > 0f;
        if (shows && rect.x < LayoutWidth && rect.x + rect.width > 0f && rect.y < LayoutHeight && rect.y + rect.height > 0f)
        {
            UIScreenItem item = new UIScreenItem();
            item.name = name;
            item.isText = isText;
            item.touchable = touchable;
            item.rect = rect;
            item.z = screenPosition(thing).z;
            item.order = thing.order;
            items.Add(item);
        }
    }

    private static Vector3 screenPosition(UIObject thing)
    {
        return thing.kit.transform.position + thing.position;
    }

    /// <summary>Layout pixels: x from the left, y from the top.</summary>
    private static Rect screenRect(UIObject thing, Vector2 size)
    {
        Vector3 p = screenPosition(thing);
        return new Rect(p.x, -p.y, size.x, size.y);
    }

    private static Vector2 toLayout(Touch touch)
    {
        return new Vector2(touch.position.x * LayoutWidth / Screen.width, (Screen.height - touch.position.y) * LayoutHeight / Screen.height);
    }

    /// <summary>Picks each touch's sprite once a frame, before any handler has run.</summary>
    private static void resolveTouches()
    {
        resolvedFrame = Time.frameCount;
        frameTouches = Input.touches;
        frameTargets = new UITouchableSprite[frameTouches.Length];
        for (int i = 0; i < frameTouches.Length; i++)
        {
            Touch touch = frameTouches[i];
            UITouchableSprite held;
            if (heldTouches.TryGetValue(touch.fingerId, out held) && (held.hidden || !held.kit.enabled))
            {
                held = null;
            }
            frameTargets[i] = held ?? frontMost(toLayout(touch));
            if (touch.phase == TouchPhase.Began && frameTargets[i] != null && frameTargets[i].keepsTouch)
            {
                heldTouches[touch.fingerId] = frameTargets[i];
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                heldTouches.Remove(touch.fingerId);
            }
        }
    }

    /// <summary>The smallest z under the point wins; on equal z the later-created sprite.</summary>
    private static UITouchableSprite frontMost(Vector2 point)
    {
        UITouchableSprite best = null;
        float bestZ = 0f;
        foreach (UIToolkit kit in toolkits)
        {
            if (!kit.enabled)
            {
                continue;
            }
            foreach (UISprite sprite in kit.sprites)
            {
                UITouchableSprite touchable = sprite as UITouchableSprite;
                if (touchable == null || touchable.hidden || !under(touchable, point))
                {
                    continue;
                }
                float z = screenPosition(touchable).z;
                if (best == null || z < bestZ || (z == bestZ && touchable.order > best.order))
                {
                    best = touchable;
                    bestZ = z;
                }
            }
        }
        return best;
    }

    private static bool under(UITouchableSprite sprite, Vector2 point)
    {
        Rect r = screenRect(sprite, sprite.size);
        UIEdgeOffsets grow = sprite.normalTouchOffsets;
        return point.x >= r.x - grow.left && point.x <= r.x + r.width + grow.right
            && point.y >= r.y - grow.top && point.y <= r.y + r.height + grow.bottom;
    }

    private void register()
    {
        prune();
        if (!toolkits.Contains(this))
        {
            toolkits.Add(this);
        }
    }

    /// <summary>Forgets destroyed toolkits and, with them, the touch state.</summary>
    private static void prune()
    {
        if (toolkits.RemoveAll(kit => kit == null) > 0)
        {
            heldTouches.Clear();
            resolvedFrame = -1;
            frameTouches = new Touch[0];
            frameTargets = new UITouchableSprite[0];
        }
    }
}

/// <summary>One thing on screen: an image name or a text, its rect in layout pixels (x from the left, y from the top) and depth.</summary>
public class UIScreenItem
{
    public string name;
    public bool isText;
    public bool touchable;
    public Rect rect;
    public float z;
    internal int order;
}
