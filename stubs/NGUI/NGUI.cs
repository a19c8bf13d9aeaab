// Stand-in for the NGUI interface library (global namespace): widgets, labels, sprites, buttons
// and their click delegates, the scroll view with its panel and table, the camera size tween and
// the on-screen debug log.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int depth;
    // Size in pixels; the UI root's scale turns it into world units.
    public int width = 100, height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float w = width * s.x / 2, h = height * s.y / 2;
            return new[] { new Vector3(p.x - w, p.y - h, p.z), new Vector3(p.x - w, p.y + h, p.z), new Vector3(p.x + w, p.y + h, p.z), new Vector3(p.x + w, p.y - h, p.z) };
        }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget { }

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback call) { callback = call; }

    public static void Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        list.Add(new EventDelegate(call));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList()) if (d != null) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    public string pressedSprite = string.Empty;
    string normal = string.Empty;

    public string normalSprite
    {
        get { return normal; }
        set
        {
            normal = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    // A tap on an enabled button: current is set while its delegates run.
    public void Tap()
    {
        if (!isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public Vector2 viewSize = new Vector2(1000, 1400);
    public Vector2 GetViewSize() { return viewSize; }
}

public class UIScrollView : MonoBehaviour
{
    public bool restrictWithinPanel;
    public Vector3 currentMomentum;
    Vector3 home;
    bool homeKept;

    // A finger drag of the given world distance: the panel's transform moves, its clip offset the
    // other way, and momentum along the drag dies down over the next frames.
    public void Drag(Vector3 delta)
    {
        if (!homeKept) { home = transform.localPosition; homeKept = true; }
        transform.localPosition = transform.localPosition + delta;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - delta.x, panel.clipOffset.y - delta.y);
        currentMomentum = delta;
    }

    void Update()
    {
        currentMomentum = currentMomentum * 0.5f;
        if (currentMomentum.magnitude < 1e-3f) currentMomentum = Vector3.zero;
    }

    public void ResetPosition()
    {
        if (homeKept) transform.localPosition = home;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(0, 0);
        currentMomentum = Vector3.zero;
    }
}

public class UITable : MonoBehaviour
{
    public int columns = 4;
    public float cellWidth = 220, cellHeight = 220;

    // Lays the children in rows of `columns`, from the top left.
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            child.localPosition = new Vector3((i % columns - (columns - 1) / 2f) * cellWidth, -(i / columns) * cellHeight, 0);
            i++;
        }
    }
}

public class TweenOrthoSize : MonoBehaviour
{
    public static TweenOrthoSize Begin(GameObject go, float duration, float to)
    {
        Camera cam = go.GetComponent<Camera>();
        DOTween.To(() => cam.orthographicSize, x => cam.orthographicSize = x, to, duration);
        return go.GetComponent<TweenOrthoSize>();
    }
}

public static class NGUIDebug
{
    public static void Clear() { }
    public static void Log(params object[] objs) { Console.WriteLine(string.Join(" ", objs.Select(o => Convert.ToString(o)).ToArray())); }
}
