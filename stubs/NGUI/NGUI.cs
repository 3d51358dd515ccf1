// Stand-in for the NGUI widgets the project uses: not NGUI, only what the project calls, written from its
// callers. Nothing is drawn; a widget is its size and values.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Font trueTypeFont;
}

public class UISprite : UIWidget
{
}

public class UISlider : MonoBehaviour
{
    public float value { get; set; }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    /// <summary>
    /// Clip region: x, y its centre, z, w its size.
    /// </summary>
    public Vector4 baseClipRegion;

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    /// <summary>
    /// The message that input sends to the clicked object.
    /// </summary>
    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public Action onDragFinished;
    public Action onMomentumMove;
    public Action onStoppedMoving;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool shouldMoveVertically { get { return ContentSize().y > panel.GetViewSize().y; } }
    public bool shouldMoveHorizontally { get { return ContentSize().x > panel.GetViewSize().x; } }

    /// <summary>
    /// The extent of the active child widgets, each centred on its place.
    /// </summary>
    private Vector2 ContentSize()
    {
        Vector4 bounds = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
        Extend(transform, Vector3.zero, ref bounds);
        return bounds.z < bounds.x ? new Vector2(0f, 0f) : new Vector2(bounds.z - bounds.x, bounds.w - bounds.y);
    }

    private static void Extend(Transform parent, Vector3 origin, ref Vector4 bounds)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 at = origin + child.localPosition;
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget != null)
            {
                bounds.x = Math.Min(bounds.x, at.x - widget.width / 2f);
                bounds.y = Math.Min(bounds.y, at.y - widget.height / 2f);
                bounds.z = Math.Max(bounds.z, at.x + widget.width / 2f);
                bounds.w = Math.Max(bounds.w, at.y + widget.height / 2f);
            }
            Extend(child, at, ref bounds);
        }
    }
}

/// <summary>
/// Moves its object's localPosition toward target each frame at strength, and disables itself on
/// arrival.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = before + (target - before) * (1f - (float)Math.Exp(-strength * Time.deltaTime));
        if ((target - after).magnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
    }
}
