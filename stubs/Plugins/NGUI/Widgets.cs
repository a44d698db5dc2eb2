// Stand-in for the NGUI plugin: widgets that hold their values. There is no renderer; a label's
// text, a sprite's name, an input's value, a toggle's state and a slider's value are what the
// host prints and what the game reads back.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
    int mHeight = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int fontSize = 20;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>The text's height when its lines wrap at the label's width.</summary>
    public override int height
    {
        get
        {
            int perLine = Mathf.Max(1, width / Mathf.Max(1, fontSize));
            int lines = 0;
            foreach (string line in mText.Split('\n')) lines += Mathf.Max(1, Mathf.CeilToInt(line.Length / (float)perLine));
            return lines * fontSize;
        }
        set { }
    }
}

public class UIAtlas : MonoBehaviour { }

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public Type type = Type.Simple;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public GameObject cachedGameObject { get { return gameObject; } }
    public Vector2 GetViewSize() { return new Vector2(baseClipRegion.z, baseClipRegion.w); }
    public void Refresh() { }
}

/// <summary>A dragged list: it moves with the drag and tells when a drag starts and ends.</summary>
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    bool dragging;
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public void ResetPosition() { transform.localPosition = Vector3.zero; }

    internal void Press(bool pressed)
    {
        if (pressed || !dragging) return;
        dragging = false;
        if (onDragFinished != null) onDragFinished();
    }

    internal void Drag(Vector2 delta)
    {
        if (!dragging)
        {
            dragging = true;
            if (onDragStarted != null) onDragStarted();
        }
        transform.localPosition += (Vector3)delta;
    }

    void OnPress(bool pressed) { Press(pressed); }
    void OnDrag(Vector2 delta) { Drag(delta); }
}

/// <summary>Hands the drags of a list's item on to its scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    UIScrollView View
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIScrollView[] v = t.gameObject.GetComponents<UIScrollView>();
                if (v.Length > 0) return v[0];
            }
            return null;
        }
    }

    void OnPress(bool pressed) { if (View != null) View.Press(pressed); }
    void OnDrag(Vector2 delta) { if (View != null) View.Drag(delta); }
}

/// <summary>A text field: a click selects it; typed text replaces the value, as on a phone's keyboard.</summary>
public class UIInput : MonoBehaviour
{
    string mValue = "";
    bool selected;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }

    /// <summary>What the field shows, for the host's screen.</summary>
    public string text { get { return mValue; } }

    void OnSelect(bool isSelected) { selected = isSelected; }

    void Update()
    {
        if (selected) value = Input.inputString;
    }
}

/// <summary>A check box: a click flips it and runs onChange. As NGUI's does, it takes a value set
/// before its Start silently and runs onChange once when it starts.</summary>
public class UIToggle : MonoBehaviour
{
    bool mValue;
    bool mStarted;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (mStarted) EventDelegate.Execute(onChange);
        }
    }

    void Start()
    {
        mStarted = true;
        EventDelegate.Execute(onChange);
    }

    void OnClick() { value = !value; }
}

public class UISlider : MonoBehaviour
{
    float mValue;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
