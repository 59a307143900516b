/*
 * Gives every screen a shared base: an ID, a layer, its GameObject and a shown flag, with
 * do-nothing virtual hooks for subclasses to override. Destory drops the object so that it can be
 * built again. SetLocalPos moves the screen along X, and UISelfAdaption shrinks it to fit narrow
 * screens.
 */
using UnityEngine;

/// <summary>
/// 界面所在的层
/// </summary>
public enum GUILAYER
{
    GUI_PANEL,
}

/// <summary>
/// 所有界面的基类。GUIManager按ID管理，每帧调用Update、LateUpdate和Render。
/// m_cGUIObject为null时，子类在下次Show时重新创建界面对象。
/// </summary>
public class GUIBase
{
    /// <summary>
    /// 界面按720宽设计
    /// </summary>
    private const float DESIGN_WIDTH = 720.0f;

    protected GUIManager m_cGUIManager;
    protected GUILAYER m_eLayer;
    protected GameObject m_cGUIObject = null;
    protected bool m_bShow = false;
    private int m_iID;

    public GUIBase(GUIManager mgr, int id, GUILAYER layer)
    {
        m_cGUIManager = mgr;
        m_iID = id;
        m_eLayer = layer;
    }

    public int ID
    {
        get { return m_iID; }
    }

    public virtual void Initialize()
    {
    }

    public virtual void Show()
    {
        m_bShow = true;
    }

    public virtual void Hiden()
    {
        m_bShow = false;
    }

    /// <summary>
    /// 销毁界面对象，下次Show时重新创建
    /// </summary>
    public virtual void Destory()
    {
        if (m_cGUIObject != null)
        {
            GameObject.Destroy(m_cGUIObject);
        }
        // The reference and the flag are reset even when no object was ever created.
        m_cGUIObject = null;
        m_bShow = false;
    }

    public virtual bool Update()
    {
        return true;
    }

    public virtual bool LateUpdate()
    {
        return true;
    }

    public virtual void Render()
    {
    }

    protected virtual void InitGUI()
    {
    }

    public bool IsShow()
    {
        return m_bShow;
    }

    /// <summary>
    /// 设置界面的X坐标（0为屏幕内，隐藏时移到屏幕外）
    /// </summary>
    protected void SetLocalPos(float fX)
    {
        // Does nothing before the screen object exists.
        if (m_cGUIObject != null)
        {
            Vector3 pos = m_cGUIObject.transform.localPosition;
            m_cGUIObject.transform.localPosition = new Vector3(fX, pos.y, pos.z);
        }
    }

    /// <summary>
    /// 界面自适应：屏幕宽度（UI单位）小于设计宽度时整体等比缩小
    /// </summary>
    protected void UISelfAdaption()
    {
        // No scaling when the width is not known yet (zero or less) or is already at least 720.
        if (m_cGUIObject == null || UIData.ScreenWidth <= 0 || UIData.ScreenWidth >= DESIGN_WIDTH)
        {
            return;
        }
        // For example, a width of 540 gives 540 / 720 = 0.75 on X and Y, while Z stays 1.
        float fScale = UIData.ScreenWidth / DESIGN_WIDTH;
        m_cGUIObject.transform.localScale = new Vector3(fScale, fScale, 1.0f);
    }
}
