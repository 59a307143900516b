// Stand-in for NGUI: EventDelegate, UIButton, UIButtonScale, NGUITools.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in a list (UIButton.onClick, UITweener.onFinished); two are equal when they call the same method on the same target.</summary>
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback) return mCallback != null && mCallback.Equals(obj);
        EventDelegate other = obj as EventDelegate;
        return other != null && (ReferenceEquals(this, other) || (mCallback != null && mCallback.Equals(other.mCallback)));
    }

    public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

    /// <summary>Runs every delegate of the list in order; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null) list[i].Execute();
    }

    /// <summary>Adds the callback unless the list already holds an equal one.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
            if (d != null && d.Equals(callback)) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return;
        list.Clear();
        Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
        return false;
    }
}

/// <summary>
/// A clickable button. The click reaches it as the "OnClick" message sent to its GameObject (what NGUI's
/// camera does on a tap); OnClick then runs the onClick delegates, unless the button is disabled.
/// </summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget;

    public string hoverSprite;
    public string pressedSprite;

    bool mIsEnabled = true;
    string mNormalSprite;

    /// <summary>False when set so, when the component itself is disabled, or when its collider is switched off (nothing
    /// can touch it then); a disabled button ignores clicks.</summary>
    public bool isEnabled
    {
        get { Collider[] c = GetComponents<Collider>(); return mIsEnabled && enabled && (c.Length == 0 || c[0].enabled); }
        set { mIsEnabled = value; }
    }

    /// <summary>The sprite shown in the normal state; setting it also sets the button's sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite spr = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
            if (spr != null) spr.spriteName = value;
        }
    }

    public virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>Press/hover scale settings of a button (no pointer hover or press is simulated, so only its state is kept).</summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public static class NGUITools
{
    /// <summary>The component of type T on the object, added first if it has none.</summary>
    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }
}
