// Stand-in for NGUI: UIWidget, UILabel, UISprite, UITexture, UIPanel, UIRoot.
using System;
using UnityEngine;

/// <summary>Base of the drawn UI elements: colour (with alpha), depth and size in UI pixels.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Would size the widget to its art's pixel size; no atlas or font art is loaded, so the size stays as set.</summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public bool invert;

    float mFillAmount = 1f;

    /// <summary>Part of a filled sprite that is shown, 0..1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Math.Max(0f, Math.Min(1f, value)); }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>A panel: its alpha, depth and the offset of its clipping window (moved opposite to the panel when it scrolls).</summary>
public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public Vector2 clipOffset = Vector2.zero;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>The UI's virtual screen height that the real screen is scaled to.</summary>
    public int activeHeight { get { return manualHeight; } }
}
