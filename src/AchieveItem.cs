/*
 * Drives one row of the achievement list: it shows a single achievement entry with its progress
 * and reward, and pays out that reward when its button is pressed. Awake finds the row's child
 * widgets by path and hooks the button to GainReward, so it must run before SetData. SetData
 * copies an AchieveTable entry and a progress count into the row and picks one of three states
 * from the claim flag in GameSetting.s_dicAchieveGain. GainReward uses the type, amount and ID
 * stored by the last SetData. It adds the reward, clears the claim flag, and asks the achievement
 * window to rebuild its rows.
 */
using UnityEngine;

public class AchieveItem : MonoBehaviour
{
    private GameObject m_cBtn;
    private GameObject m_cReward_1;
    private GameObject m_cFinished;

    private UISprite m_cTitle;
    private UISprite m_cRewardType_1;
    private UISprite m_csprProcess;
    private UISprite m_cAchieveName;
    /// <summary>
    /// Star sprites under "star", in the order GetComponentsInChildren returns them; SetData lights
    /// each one whose 1-based position is below m_iIndex.
    /// </summary>
    private UISprite[] m_arrStars;

    private UILabel m_cAim;
    private UILabel m_cDesc;
    private UILabel m_cRewardNumber_1;

    private int m_iID;
    private int m_iType;
    private int m_iNumber;

    /// <summary>
    /// 0 means the reward can be claimed, 1 means in progress, 2 means claimed; GUIAchieve sorts
    /// rows by this value, so claimable rows come first.
    /// </summary>
    private int m_iState;
    public int State { get { return this.m_iState; } }

    private AchieveTable m_cTable;
    public AchieveTable TableItem { get { return m_cTable; } }
    private int m_iNowNumber;
    public int NowNumber { get { return this.m_iNowNumber; } }
    private int m_iIndex;
    public int Index { get { return this.m_iIndex; } }

    
    private void Awake()
    {
        Transform ts = this.transform;

        Transform tsAim = ts.FindChild("aim");
        m_cAim = tsAim ? tsAim.GetComponent<UILabel>() : null;
        // The progress bar sprite is the "fore" child of the aim label; SetData sets its
        // fillAmount to the progress ratio.
        m_csprProcess = tsAim.FindChild("fore").GetComponent<UISprite>();

        Transform tsBtn = ts.FindChild("btn");
        m_cBtn = tsBtn ? tsBtn.gameObject : null;
        UIButton cBtn = tsBtn ? tsBtn.GetComponent<UIButton>() : null;
        if (cBtn)
        {
            // Registered once per row, so a click always pays the entry given by the most recent
            // SetData call.
            EventDelegate.Add(cBtn.onClick, GainReward);
        }

        Transform tsDesc = ts.FindChild("desc");
        m_cDesc = tsDesc ? tsDesc.GetComponent<UILabel>() : null;

        Transform tsReward_1 = ts.FindChild("reward_1");
        m_cReward_1 = tsReward_1 ? tsReward_1.gameObject : null;

        Transform tsRewardNumber_1 = ts.FindChild("reward_1/Label");
        m_cRewardNumber_1 = tsRewardNumber_1 ? tsRewardNumber_1.GetComponent<UILabel>() : null;
        Transform tsRewardType_1 = ts.FindChild("reward_1/Sprite");
        m_cRewardType_1 = tsRewardType_1 ? tsRewardType_1.GetComponent<UISprite>() : null;

        Transform tsName = ts.FindChild("name");
        m_cAchieveName = tsName ? tsName.GetComponent<UISprite>() : null;

        Transform tsStar = ts.FindChild("star");
        m_arrStars = tsStar ? tsStar.GetComponentsInChildren<UISprite>() : null;

        Transform tsFinished = ts.FindChild("finished");
        m_cFinished = tsFinished ? tsFinished.gameObject : null;

        Transform tsTitle = ts.FindChild("title");
        m_cTitle = tsTitle ? tsTitle.GetComponent<UISprite>() : null;
    }

    public void SetData(AchieveTable at,int nowNum)
    {
        // Gives the entry's position within its group of three: IDs 1, 2, 3 give 1, 2, 3, and ID 4
        // gives (6 % 3) + 1 = 1 again.
        m_iIndex = (at.ID + 2) % 3 + 1;

        m_cTable = at;

        m_iID = at.ID;
        m_iType = at.RewardType;
        m_iNumber = at.RewardNumber;
        m_iNowNumber = nowNum;

        m_cDesc.text = at.DESC;

        if (at.RewardType == 1)
        {
            m_cRewardType_1.spriteName = "zuanshi_0";
        }
        else if (at.RewardType == 2)
        {
            m_cRewardType_1.spriteName = "gold";
        }
        m_cRewardNumber_1.text = at.RewardNumber.ToString();

        // A flag of 1 means the reward is unclaimed; any other value is treated as claimed. The
        // entry's ID must be a key in the dictionary.
        if (GameSetting.s_dicAchieveGain[at.ID] == 1)
        {
            if (nowNum >= at.AimNumber)
            {
                m_cBtn.SetActive(true);

                nowNum = at.AimNumber;
                m_cReward_1.SetActive(true);

                m_cAim.gameObject.SetActive(false);
                m_iState = 0;
            }
            else
            {
                m_cBtn.SetActive(false);

                m_cReward_1.SetActive(true);

                m_cAim.gameObject.SetActive(true);
                // For example, 30 of 100 shows "30/100" and fills the bar to 0.3.
                m_cAim.text = string.Format("{0}/{1}", nowNum, at.AimNumber);
                m_csprProcess.fillAmount = (float)nowNum / (float)at.AimNumber;

                m_iState = 1;
            }
            
            m_cFinished.SetActive(false);
        }
        else
        {
            m_cBtn.SetActive(false);

            m_cReward_1.SetActive(false);
            m_cAim.gameObject.SetActive(false);
            m_iState = 2;

            m_cFinished.SetActive(true);
            // A claimed entry counts its own star as earned, so a claimed third entry (index 3 + 1
            // = 4) lights all three stars.
            m_iIndex++;
        }


        // Integer division maps IDs 1-3 to group 1, 4-6 to group 2, and so on. The title and name
        // sprites are picked by group, not by entry.
        m_cTitle.spriteName = "title_" + ((at.ID + 2) / 3).ToString();
        m_cTitle.MakePixelPerfect();

        m_cAchieveName.spriteName = "achieve_name_" + ((at.ID + 2) / 3).ToString();
        m_cAchieveName.MakePixelPerfect();

        int index = 1;
        foreach (var item in m_arrStars)
        {
            // A second entry still in progress has m_iIndex 2, so only the first star is lit.
            if (index < m_iIndex)
            {
                item.spriteName = "xingxing_1";
            }
            else
            {
                item.spriteName = "xingxing_0";
            }
            index++;
        }
    }

    private void GainReward()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        // This matches the RewardType numbering that SetData uses to choose the reward icon: 1 is
        // diamonds and 2 is gold.
        if (m_iType == 2)
        {
            GameSetting.s_iGoldNumber += m_iNumber;
            GameSetting.SaveGoldNumber();
        }
        else if (m_iType == 1)
        {
            GameSetting.s_iDiamondNumber += m_iNumber;
            GameSetting.SaveDiamondNumber();
        }
        else
        {
            Debug.LogError("Type is wrong!");
        }
        GUITopMono.UpdateData();

        // Setting the flag to 0 marks the entry as claimed, so the rebuild below moves on to the
        // next entry of the same group. It is saved before the rebuild.
        GameSetting.s_dicAchieveGain[m_iID] = 0;
        GameSetting.SaveAchieveGain();

        // The rebuild uses a fresh list from AchieveTableManager, and every row is refilled,
        // including this one.
        GUIAchieve gui = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ACHIEVE) as GUIAchieve;

        gui.UpdateList(AchieveTableManager.GetInstance().GetAchieveList());
    }

    /// <summary>
    /// Drops widget and table references when the row is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        m_cAchieveName = null;
        m_cAim = null;
        m_cBtn = null;
        m_cDesc = null;
        m_cFinished  = null;
        m_cReward_1 = null;
        m_cRewardNumber_1 = null;
        m_cRewardType_1 = null;
        m_csprProcess = null;
        m_cTable = null;
        m_cTitle = null;
        m_arrStars = null;
    }
}
