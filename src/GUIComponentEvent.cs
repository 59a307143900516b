/*
 * Lets code register any number of callbacks on a UI object; each NGUI click builds a CLICK input
 * info and calls every callback in the order it was added.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面输入信息
/// </summary>
public class GUI_INPUT_INFO
{
    public enum GUI_INPUT_TYPE
    {
        CLICK,
    }

    public GUI_INPUT_TYPE m_eType;
}

/// <summary>
/// 挂在界面对象上，NGUI点击(OnClick)时依次调用登记的回调，并传入登记时的参数
/// </summary>
public class GUIComponentEvent : MonoBehaviour
{
    public delegate void InputCallBack(GUI_INPUT_INFO info, object[] args);

    private List<InputCallBack> m_lstCallBack = new List<InputCallBack>();
    private List<object[]> m_lstArgs = new List<object[]>();

    public void AddIntputDelegate(InputCallBack callback, params object[] args)
    {
        m_lstCallBack.Add(callback);
        // The two lists stay paired by index, so callback i always gets args i; calling with no
        // extra arguments stores an empty array.
        m_lstArgs.Add(args);
    }

    void OnClick()
    {
        GUI_INPUT_INFO info = new GUI_INPUT_INFO();
        info.m_eType = GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK;
        // 回调里新登记的回调从下次点击起才生效
        int iCount = m_lstCallBack.Count;
        for (int i = 0; i < iCount; i++)
        {
            m_lstCallBack[i](info, m_lstArgs[i]);
        }
    }
}
