// Stand-in for NGUI: widgets (UISprite, UILabel, UITexture), UIButton with EventDelegate, UISlider,
// UITable, UIScrollView and UIRoot; state kept in serialized fields so that Instantiate copies it.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    // As a scene wires it: a method of a script by name.
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        callback = () => m.Invoke(target, null);
    }
    public void Execute() => callback();
}

public class UIWidget : MonoBehaviour, IShown
{
    public class AnchorPoint { public int absolute; }

    [SerializeField] Color mColor = Color.white;
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    [SerializeField] float anchorX = float.NaN;

    public Color color { get => mColor; set => mColor = value; }
    public float alpha { get => mColor.a; set => mColor.a = value; }

    // The widget moves sideways by the offset its anchors give.
    public void ResetAnchors()
    {
        if (float.IsNaN(anchorX)) anchorX = transform.localPosition.x;
        Vector3 p = transform.localPosition;
        p.x = anchorX + (leftAnchor.absolute + rightAnchor.absolute) / 2f;
        transform.localPosition = p;
    }

    public virtual string Shown => null;
    public Color Tint => mColor;
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName;
    public string spriteName { get => mSpriteName; set => mSpriteName = value; }
    public override string Shown => "[" + mSpriteName + "]";
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get => mText; set => mText = value ?? ""; }
    public override string Shown => "\"" + mText.Replace("\n", "\\n") + "\"";
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get => mTexture; set => mTexture = value; }
    public override string Shown => "[" + (mTexture != null ? mTexture.name : "") + "]";
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UISlider : MonoBehaviour, IShown
{
    [SerializeField] float mValue;
    public float value { get => mValue; set => mValue = value < 0 ? 0 : value > 1 ? 1 : value; }
    public string Shown => $"slider {mValue:0.00}";
    public Color Tint => Color.white;
}

// Lays its children out in a column, in their order.
public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
    public OnReposition onReposition;
    public bool repositionNow;
    public float cellHeight = 40;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
        onReposition?.Invoke();
    }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }
}

// The project's scroll view: scrollInit puts the list back at its top.
public class UIScrollView : MonoBehaviour
{
    public void scrollInit() => transform.localPosition = Vector3.zero;
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}
