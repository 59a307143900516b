using UnityEngine;

/// <summary>
/// 所有场景的基类
/// </summary>
public class SceneBase 
{

    /// <summary>
    /// Subclasses keep this scene ID; callers read it back through GetSceneID.
    /// </summary>
    protected SCENE m_eSceneID;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="sc">场景ID</param>
    public SceneBase(SCENE sc)
    {
        m_eSceneID = sc;
    }

    /// <summary>
    /// 获取场景ID
    /// </summary>
    /// <returns>场景ID</returns>
    public SCENE GetSceneID()
    {
        return m_eSceneID;
    }

    public virtual void OnEnter()
    {

    }


    public virtual void OnExit()
    {

    }

    /// <summary>
    /// 场景每帧调用一次Update
    /// </summary>
    /// <returns>是否改变场景</returns>
    public virtual bool Update()
    {
        // The base always reports true; subclasses override this to decide each frame.
        return true;
    }

}
