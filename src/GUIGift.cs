/*
 * Runs a gift-opening sequence. Show(num, ...) picks one of three 3D gift models at random,
 * credits the matching gift-table entry to the saved property info when its ID qualifies, then
 * builds the panel and a 3D box. Update drives a per-frame state machine: the box bobs, plays its
 * open animation and sinks away, then the gift scales and spins in before the label and confirm
 * button appear. A click in the end state destroys both models and either starts the next gift or,
 * after the last one, calls the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Base;

public class GUIGift : GUIBase
{
    /// <summary>
    /// Receives the two indices stored by the first Show(num, ...) call, once the last gift of the
    /// run has been closed.
    /// </summary>
    public delegate void CallBack(int index1, int index2);

    private CallBack m_callback;

    private GameObject m_cLight;
    private GameObject m_cGiftBox;
    private GameObject m_cGift;

    private GameObject m_cBtn;
    private UISprite m_sprBtn;
    private UILabel m_labNum;
    private string m_name;

    /// <summary>
    /// Rest position of the box under the 3D root; the bobbing in Update offsets only y, and the
    /// sinking step rebuilds the same x and z.
    /// </summary>
    Vector3 m_localPosition = new Vector3(0f, 0f, 42f);

    private Animation m_ani;

    /// <summary>
    /// Seconds for the gift's scale-in in open2; the spin rate is 360 / m_dura degrees per second,
    /// so 0.6 gives 600 degrees per second and exactly one turn.
    /// </summary>
    float m_dura = 0.6f; 

    int m_num;

    int m_index1;
    int m_index2;

    enum Gift_State
    {
        normal = 0,//正常
        start1,//开盖子1
        start2,//开盖子2
        open1,//下沉1
        open2,
        end
    }

    Gift_State m_eState;

    /// <summary>
    /// Holds a start time in normal and open2 but the box's y position in start1 and open1, so each
    /// state that changes its meaning reassigns it first.
    /// </summary>
    float m_temp;



    public GUIGift(GUIManager gui)
		: base(gui, GUI_DEFINE.GUIID_GUIGIFT, GUILAYER.GUI_PANEL)
    {

    }

    public override void Show()
    {
        base.Show();

        // Only the first call builds the panel and the box; the state reset and timer below run on
        // every call, restarting the sequence.
        if (m_cGUIObject == null)
        {
            UnityEngine.Object pfbTemp = Resources.Load("UI/UI_GIFTBOX");
            m_cGUIObject = GameObject.Instantiate(pfbTemp) as GameObject;
            Transform cTemp = m_cGUIObject.transform;
            cTemp.parent = GameObject.Find("UI Root").transform;
            cTemp.localPosition = Vector3.zero;
            cTemp.localScale = Vector3.one;

            Transform light = cTemp.FindChild("bg/light");
            m_cLight = light ? light.gameObject : null;
            if (m_cLight)
            {
                m_cLight.SetActive(false);
            }

            Transform spr = cTemp.FindChild("window/btn/Sprite");
            m_sprBtn = spr ? spr.GetComponent<UISprite>() : null;
            if (m_sprBtn)
            {
                m_sprBtn.spriteName = "dianjidakai";
                m_sprBtn.MakePixelPerfect();
            }

            Transform btn = cTemp.FindChild("window/btn");
            m_cBtn = btn ? btn.gameObject : null;
            UIButton uibtn = btn ? btn.GetComponent<UIButton>() : null;
            if (uibtn)
            {
                EventDelegate.Add(uibtn.onClick, OnClickButton);
            }
            m_cBtn.SetActive(false);

            Transform title = cTemp.FindChild("window/title");
            int width = title.GetComponent<UISprite>().width;
            // Integer arithmetic puts the title's left edge 50 units in from the screen's left and
            // 100 below the top, e.g. ScreenWidth 1280 and width 200 give x = 50 - 640 + 100 =
            // -490.
            title.localPosition = new Vector3(50 - UIData.ScreenWidth / 2 + width / 2, UIData.ScrrenHeight / 2 - 100, 0);


            Transform num = cTemp.FindChild("window/lab_num");
            m_labNum = num ? num.GetComponent<UILabel>() : null;
            m_labNum.gameObject.SetActive(false);

            Transform bg = cTemp.FindChild("bg");
            UITexture smbg = bg ? bg.GetComponent<UITexture>() : null;
            if (smbg)
            {
                smbg.width = UIData.ScreenWidth;
                smbg.height = UIData.ScrrenHeight;
            }

            pfbTemp = Resources.Load("PROP/LiHe");
            m_cGiftBox = GameObject.Instantiate(pfbTemp) as GameObject;
            cTemp = m_cGiftBox.transform;
            cTemp.parent = GameObject.Find("3D").transform;
            cTemp.localPosition = m_localPosition;
            cTemp.localRotation = Quaternion.Euler(new Vector3(-28, 27f, -16f));
            cTemp.localScale = new Vector3(1, 1, 1);
            m_ani = cTemp.GetComponent<Animation>();
            // Stopped so the lid animation only runs when Update's start1 state plays it.
            m_ani.Stop();
        }

        m_eState = Gift_State.normal;

        m_temp = Time.time;
    }

    public void Show(int num, int index1, int index2, CallBack callback = null)
    {
        m_num = num;

        // Indices and callback are kept only when a callback is given; the repeat calls from
        // OnClickButton pass none, so the first call's values last the whole run.
        if (callback != null)
        {
            m_index1 = index1;
            m_index2 = index2;
            m_callback = callback;
        }

        // Unity's integer Random.Range excludes the max, giving 1 to 3. It is used as list[pick -
        // 1], so the list needs at least three entries; the check below only rejects an empty one.
        int pick = UnityEngine.Random.Range(1, 4);
        List<GiftTable> list = Singleton<GiftTableManager>.GetInstance().GetGiftList();

        if (list == null || list.Count == 0)
        {
            return;
        }

        UnityEngine.Object pfbTemp;
        Transform cTemp;
        switch (pick)
        {
            case 1:
                pfbTemp = Resources.Load("PROP/CiTie");
                m_cGift = GameObject.Instantiate(pfbTemp) as GameObject;
                cTemp = m_cGift.transform;
                cTemp.parent = GameObject.Find("3D").transform;
                cTemp.localPosition = new Vector3(0f, -3f, 43f);
                cTemp.localRotation = Quaternion.Euler(new Vector3(-90, 24f, 0f));
                cTemp.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                break;
            case 2:
                pfbTemp = Resources.Load("PROP/HuDun");
                m_cGift = GameObject.Instantiate(pfbTemp) as GameObject;
                cTemp = m_cGift.transform;
                cTemp.parent = GameObject.Find("3D").transform;
                cTemp.localPosition = new Vector3(0f, -3f, 40f);
                cTemp.localRotation = Quaternion.Euler(new Vector3(-90, 180f, 0f));
                cTemp.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                break;
            case 3:
                pfbTemp = Resources.Load("PROP/ShanDian2");
                m_cGift = GameObject.Instantiate(pfbTemp) as GameObject;
                cTemp = m_cGift.transform;
                cTemp.parent = GameObject.Find("3D").transform;
                cTemp.localPosition = new Vector3(0f, -3f, 60f);
                cTemp.localRotation = Quaternion.Euler(new Vector3(-90, 83f, 0f));
                cTemp.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                break;
            default:
                Debug.LogError("id error = " + pick);
                return;
        }

        // Created hidden; Update shows it in open1 once the box has sunk.
        m_cGift.SetActive(false);
        Show();

        // Integer division selects IDs 10000 to 19999: 10002 / 10000 = 1 adds Number to the saved
        // count, while 20001 / 10000 = 2 only names the gift. The dictionary must already hold the
        // ID, since += reads the entry first.
        if (list[pick - 1].ID / 10000 == 1)
        {
            GameSetting.s_dicPropertyInfo[list[pick - 1].ID] += list[pick - 1].Number;
            GameSetting.SavePropertyInfo();
        }

        m_name = list[pick - 1].Name + " x" + list[pick - 1].Number.ToString();
    }

    /// <summary>
    /// In normal a click skips the rest of the bobbing; in the middle states it only plays the
    /// click sound; in end it closes this gift. With num = 3, the third end click brings m_num to 0
    /// and fires the callback, which is then cleared so it runs once.
    /// </summary>
    void OnClickButton()
    {
        if (m_eState == Gift_State.normal)
        {
            m_eState++;
            SoundController.Play(3);
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        if (m_eState == Gift_State.end)
        {
            Destory();
            m_num--;
            if (m_num > 0)
            {
                Show(m_num, 0, 0);
            }
            else
            {
                if (m_callback != null)
                {
                    m_callback(m_index1, m_index2);
                    m_callback = null;
                }
            }
        }
    }

    public override void Destory()
    {
        base.Destory();

        m_cBtn = null;
        m_cLight = null;
        m_sprBtn = null;
        m_labNum = null;

        GameObject.Destroy(m_cGift);
        GameObject.Destroy(m_cGiftBox);
    }

    public override bool Update()
    {
        if (m_bShow)
        {
            switch (m_eState)
            {
                case Gift_State.normal:
                    // y swings by up to 2 units; the move on comes just after one second, near y =
                    // sin(1) * 2 ≈ 1.68.
                    m_cGiftBox.transform.localPosition = m_localPosition + new Vector3(0f, Mathf.Sin(Time.time - m_temp) * 2, 0f);
                    if (Time.time - m_temp > 1.0f)
                    {
                        m_eState++;
                    }
                    break;
                case Gift_State.start1:
                    // Captures the current y so open1 sinks from wherever the bobbing stopped.
                    m_temp = m_cGiftBox.transform.localPosition.y;
                    m_ani.Play();
                    m_eState++;
                    break;
                case Gift_State.start2:

                    if (!m_ani.isPlaying)
                    {
                        m_eState++;
                    }
                    break;
                case Gift_State.open1:
                    // Sinks about 133.3 units per second, so from y ≈ 1.68 it passes -40 in
                    // roughly 0.31 s.
                    m_temp -= Time.deltaTime * 133.33333f;
                    m_cGiftBox.transform.localPosition = new Vector3(0f, m_temp, 42f);
                    if (m_temp < -40f)
                    {
                        m_cGift.SetActive(true);
                        m_cLight.SetActive(true);

                        m_temp = Time.time;

                        m_eState++;
                    }
                    break;
                case Gift_State.open2:
                    // Scale grows linearly from 0 toward 1 as elapsed time approaches m_dura.
                    m_cGift.transform.localScale = Vector3.one * (Time.time - m_temp) / m_dura;
                    m_cGift.transform.Rotate(Vector3.up * Time.deltaTime * (360.0f / m_dura));
                    if (Time.time - m_temp >= m_dura)
                    {
                        m_labNum.gameObject.SetActive(true);
                        // The label shows the name and the Number that was added to the inventory.
                        m_labNum.text = m_name;
                        m_cBtn.SetActive(true);
                        m_sprBtn.spriteName = "queding";
                        m_sprBtn.MakePixelPerfect();
                        m_eState++;
                    }
                    break;
                case Gift_State.end:


                    break;
                default:
                    break;
            }
        }
        return base.Update();
    }
}
