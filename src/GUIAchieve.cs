/*
 * Runs the achievement window. Show builds the window from the "UI/UI_ACHIEVE" prefab under "UI
 * Root" the first time it is called. It also loads the row prefab, hooks the close button, fills
 * the rows, stretches the background to the screen and pops the window in with a scale tween.
 * UpdateList walks the achievement table in groups of three IDs and picks one entry per group to
 * display. It then refills the rows with the picked entries, ordered by their AchieveItem state.
 * AchieveItem.GainReward calls UpdateList again through GUIManager after each claim, so m_cList
 * and m_cItem must already have been set by Show. OnBack shrinks the window, then destroys it and
 * returns to the main screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GUIAchieve : GUIBase
{
    /// <summary>
    /// The row prefab. UpdateList instantiates it when the list has fewer rows than there are
    /// groups.
    /// </summary>
    private UnityEngine.Object m_cItem;
    private Transform m_cList;
    /// <summary>
    /// The entries last fetched by Show; UpdateList itself works only on the list it is passed.
    /// </summary>
    private List<AchieveTable> m_lstAchieve = new List<AchieveTable>();

    public GUIAchieve(GUIManager gui)
        : base(gui, GUI_DEFINE.GUIID_ACHIEVE, GUILAYER.GUI_PANEL)
    {
    }
    public override void Show()
    {
        base.Show();

        // The window is built only while m_cGUIObject is null; later calls skip straight to
        // GUITopMono.TopShow.
        if (m_cGUIObject == null)
        {
            UnityEngine.Object obj = Resources.Load("UI/UI_ACHIEVE");
            m_cGUIObject = Object.Instantiate(obj) as GameObject;

            Transform tf = m_cGUIObject.transform;
            tf.parent = GameObject.Find("UI Root").transform;
            tf.localPosition = Vector3.zero;
            tf.localScale = Vector3.one;

            // This must be loaded before the UpdateList call below, because UpdateList may
            // instantiate it.
            m_cItem = Resources.Load("UI/UI_ACHIEVE_ITEM");

            Transform tfClose = tf.FindChild("window/btn");
            UIButton uiClose = tfClose ? tfClose.GetComponent<UIButton>() : null;
            if (uiClose)
                EventDelegate.Add(uiClose.onClick, OnBack);

            Transform tsList = tf.FindChild("window/list");
            // The parent of the rows; UpdateList relies on its child order, with child n holding
            // group n + 1.
            m_cList = tsList ? tsList : null;

            m_lstAchieve = AchieveTableManager.GetInstance().GetAchieveList();
            UpdateList(m_lstAchieve);

            Transform tfTexture = tf.FindChild("bg");
            UITexture uiTexture = tfTexture ? tfTexture.GetComponent<UITexture>() : null;

            if (uiTexture)
            {
                uiTexture.width = UIData.ScreenWidth;
                uiTexture.height = UIData.ScrrenHeight;
            }

            // AddMissingComponent reuses an existing TweenScale, and OnBack later takes the same
            // component and reverses it to shrink the window.
            TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
            tween.from = Vector3.zero;
            tween.to = Vector3.one;
            tween.duration = 0.3f;

            UISelfAdaption();
        }

        // Hands this window's Show and Destory methods to GUITopMono on every Show call, including
        // the first.
        GUITopMono.TopShow(Show, Destory);
    }

    public override void Destory()
    {
        base.Destory();

        m_cList = null;
        m_lstAchieve = null;
    }

    private void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        // Reuses the pop-in tween and runs it backwards from full size to zero. ResetToBeginning
        // and enabling it restart the tween, and the finish callback runs once it reaches zero.
        TweenScale tw = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
        tw.AddOnFinished(
            delegate()
            {
                Destory();

                GUIMainMono.Show();
                // Clears the callback stored on GUITopMono once the window is gone.
                GUITopMono.s_deleCallBack = null;
            }
        );
        tw.from = Vector3.one;
        tw.to = Vector3.zero;
        tw.duration = 0.3f;
        tw.ResetToBeginning();
        tw.enabled = true;

        // These are cleared at once; Destory clears the window when the shrink ends, so the next
        // Show builds a fresh one.
        m_cItem = null;
        m_cList = null;
    }

    /// <summary>
    /// Expects the list ordered by ID, with the three entries of each tier next to each other. The
    /// counter iTierPos tracks the position within a tier, not the ID. A null list leaves the rows
    /// unchanged.
    /// </summary>
    public void UpdateList(List<AchieveTable> list)
    {
        if (list == null)
        {
            return;
        }

        List<AchieveItem> newList = new List<AchieveItem>();

        // Existing rows are reused and never removed; only missing ones are created. For example,
        // 24 entries give 24 / 3 = 8 groups, so 8 rows.
        int iRowCount = m_cList.childCount;
        // Integer division drops an incomplete group, so 25 entries still need only 8 rows.
        for (int i = 0; i < list.Count / 3; i++)
        {
            if (i >= iRowCount)
            {
                GameObject go = Object.Instantiate(m_cItem) as GameObject;
                Transform tf = go.transform;

                tf.parent = m_cList;
                tf.localPosition = Vector3.zero;
                tf.localScale = Vector3.one;
            }
        }
        // The count is read again so that rows created just above are counted.
        iRowCount = m_cList.childCount;

        // Stays true while no entry of the current group has been picked; the tier counter starts
        // at position 1 of the first group.
        bool bNotShown = true;
        int iTierPos = 1;
        foreach (var item in list)
        {
            AchieveItem ai;
            // The row index is the group number minus one, so ID 7 goes to row (9 / 3) - 1 = 2.
            if (((item.ID + 2) / 3 - 1) < iRowCount)
            {
                m_cList.GetChild((item.ID + 2) / 3 - 1).gameObject.SetActive(true);
                ai = m_cList.GetChild((item.ID + 2) / 3 - 1).GetComponent<AchieveItem>();
            }
            else
            {
                ai = new AchieveItem();
            }
            // Each tier feeds a different progress counter. Within a tier, the first unclaimed
            // entry is shown and clears bNotShown, which blocks the rest. If all three are claimed,
            // the third is shown as finished. For example, flags [0, 1, 1] show the second entry,
            // and [0, 0, 0] show the third. After every third entry, bNotShown and iTierPos reset
            // for the next tier.
            switch (item.ID)
                {
                    case 1:
                    case 2:
                    case 3:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                // A claimed entry is shown only if it is the third of its group.
                                // For example, with flags [0, 0, 1], entries one and two are
                                // skipped and the third is shown.
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iGameGetGold);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iGameGetGold);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        // Position 4 means a group of three is done, so the state resets for the
                        // next group.
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    // This block matches the one above except that progress comes from
                    // s_iUnlockHero. Each later group of three IDs works the same way and reads
                    // its own GameSetting counter.
                    case 4:
                    case 5:
                    case 6:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iUnlockHero);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iUnlockHero);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 7:
                    case 8:
                    case 9:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iMaxScore);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iMaxScore);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 10:
                    case 11:
                    case 12:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iDeathTimes);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iDeathTimes);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 13:
                    case 14:
                    case 15:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iMagnetNumber);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iMagnetNumber);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 16:
                    case 17:
                    case 18:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iGameGetShield);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iGameGetShield);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 19:
                    case 20:
                    case 21:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iGameGetGreenMushroom);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iGameGetGreenMushroom);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    case 22:
                    case 23:
                    case 24:
                        if (bNotShown)
                        {
                            if (GameSetting.s_dicAchieveGain[item.ID] == 0)
                            {
                                if (iTierPos == 3)
                                {
                                    ai.SetData(item, GameSetting.s_iRandomGold);
                                    newList.Add(ai);
                                }
                            }
                            else
                            {
                                bNotShown = false;
                                ai.SetData(item, GameSetting.s_iRandomGold);
                                newList.Add(ai);
                            }
                        }

                        iTierPos++;
                        if (iTierPos == 4)
                        {
                            bNotShown = true;
                            iTierPos = 1;
                        }

                        break;

                    // An ID outside 1-24 only logs a message and does not advance iTierPos, so
                    // following entries keep the current group position.
                    default:
                        Debug.Log("ID is error!");
                        break;
            }
        }

        // Every complete group yields exactly one picked entry, so there are never more picked
        // entries than rows. LINQ OrderBy is stable: claimable rows (0) come first, then
        // in-progress rows (1), then claimed rows (2), and groups keep their table order within
        // each state.
        var orderBy = newList.OrderBy(item => item.State);

        // Pairs each picked table entry with its progress count. Add throws if the same table
        // entry was picked twice.
        Dictionary<AchieveTable, int> dic = new Dictionary<AchieveTable, int>();
        foreach (var item in orderBy)
        {
            dic.Add(item.TableItem, item.NowNumber);
        }

        int index = 0;
        // Fills the rows from the top with the keys as enumerated. After sorting, a row may show a
        // different group than the one it held in the first pass.
        foreach (var item in dic.Keys)
        {
            AchieveItem ai = m_cList.GetChild(index).GetComponent<AchieveItem>();

            // This second SetData call overwrites the values the row got during the first pass.
            ai.SetData(item, dic[item]);

            index++;
        }
    }
}
