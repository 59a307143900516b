/*
 * One gate button on the level map. It shows its number and earned stars and accepts clicks only
 * up to the current challenge gate. Awake caches its sprites, button, collider and label, and
 * GUIMap.UpdateMapInfo then calls SetData on each item.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapItem : MonoBehaviour
{
    #region Field

    private int m_iID;
    private List<UISprite> m_lstStar = new List<UISprite>();
    private UILabel m_labID;
    private UIButton m_cBtn;
    private BoxCollider m_cBoxCollider;

    #endregion


    #region UnityMethod

    // Use this for initialization
    void Awake()
    {
        Transform t = transform;
        m_lstStar = new List<UISprite>(t.GetComponentsInChildren<UISprite>());
        // The first sprite returned is dropped; only the remaining sprites are treated as stars.
        m_lstStar.RemoveAt(0);
        m_cBtn = t.GetComponent<UIButton>();
        m_cBoxCollider = t.GetComponent<BoxCollider>();

        Transform trans = t.FindChild("lab_id");
        m_labID = trans ? trans.GetComponent<UILabel>() : null;
    }


    #endregion

    #region Publish Method

    public void SetData(int id, int star)
    {
        m_iID = id;
        int index = 0;
        foreach (var item in m_lstStar)
        {
            // A star value of 2 lights the first two sprites. MakePixelPerfect resizes each one to
            // its new sprite.
            item.spriteName = index < star ? "xingxing_1" : "xingxing_0";
            item.MakePixelPerfect();
            index++;
        }

        m_labID.text = id.ToString();

        // Gates above s_iChallengeGateID are disabled. With challenge gate 7, gates 1 to 7 accept
        // clicks and gates from 8 on do not.
        if (id > GameSetting.s_iChallengeGateID)
        {
            m_cBtn.isEnabled = false;
            m_cBoxCollider.enabled = false;
        }
        else
        {
            m_cBtn.isEnabled = true;
            m_cBoxCollider.enabled = true;

        }
    }

    #endregion

    #region Property

    public int ID
    {
        get { return m_iID; }
    }

    #endregion
}
