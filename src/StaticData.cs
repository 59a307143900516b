/*
 * Plain data classes hold task records, hero upgrades, mail, achievements, shop goods, properties
 * and notices, while static classes hold per-round and screen state shared across the game.
 * SoundController plays or stops the AudioSource components on the "UI Root/Camera" object,
 * picking one by index. ResourceManager loads prefabs from Resources into one static ResStore
 * keyed by GAME_DEFINE constants. Init can be called again, and RemoveAll resets it.
 */
using UnityEngine;
using System.Collections.Generic;
public class TaskChallengeRecord
{
    public int TaskID = 0;
    public int TimeCount = 0;
    public int[] DataCounts = new int[3] { 0, 0, 0 };
    /// <summary>
    /// A taskID of 0 returns before the other fields are set, so TimeCount stays 0 and DataCounts
    /// keeps its own three-zero array; taskCount and timeD are then ignored. Otherwise the caller's
    /// array itself is stored, not a copy, so later changes to it show here.
    /// </summary>
    public TaskChallengeRecord(int taskID, int[] taskCount, int timeD = 0)
    {
        TaskID = taskID;
        if (taskID == 0)
        {
            return;
        }
        TimeCount = timeD;
        DataCounts = taskCount;
    }
}

public class HeroProperty
{
    public int MagnetLevel = 0;
    public int SprintLevel = 0;
    public int Shieldlevel = 0;
    public int ScoreLevel = 0;
    public bool Unlock = false;
    public int CollectNum = 0;
    public HeroProperty(int _magnetlevel, int _sprintlevel, int _sheildlevel, int _scorelevel,bool _unlock,int _collectnum)
    {
        this.MagnetLevel = _magnetlevel;
        this.SprintLevel = _sprintlevel;
        this.Shieldlevel = _sheildlevel;
        this.ScoreLevel = _scorelevel;
        this.Unlock = _unlock;
        this.CollectNum = _collectnum;
    }
 
    /// <summary>
    /// Leaves every level and CollectNum at 0 and Unlock false.
    /// </summary>
    public HeroProperty()
    { }
}

public class MailData
{
    public string Time;
    public string Title;
    public string Info;
    public int ID;
    public int IsRead = 0;
    public Dictionary<int, int> RewardList = new Dictionary<int, int>();
    /// <summary>
    /// ID is not set here and IsRead stays 0; the empty RewardList from the field initializer is
    /// replaced by the caller's dictionary.
    /// </summary>
    public MailData(string _time, string _title, string _info, Dictionary<int, int> _rewardlist)
    {
        this.Time = _time;
        this.Title = _title;
        this.Info = _info;
        this.RewardList = _rewardlist;
    }
    public MailData()
    { }
}

public class AchieveData
{
    public int ID;
    public string Desc;
    public int NowNumber;
    public int AimNumber;
    public int RewardType;
    public int RewardNumber;
    public AchieveData(int _id, string _desc, int _now, int _aim, int _rewardtype, int _rewardnumber)
    {
        this.ID = _id;
        this.Desc = _desc;
        this.NowNumber = _now;
        this.AimNumber = _aim;
        this.RewardType = _rewardtype;
        this.RewardNumber = _rewardnumber;
    }
}

public class ShopData
{
    public int TypeID;
    public int Price;
    public int PriceType;
    public int GoodsNumber;
    public int GoodsType;
    public ShopData(int _typeid, int _price, int _pricetype, int _goodsnumber, int _goodstype)
    {
        TypeID = _typeid;
        Price = _price;
        PriceType = _pricetype;
        GoodsNumber = _goodsnumber;
        GoodsType = _goodstype;
    }
}
//每局清空的信息
public class GameInfo
{
    public static int ItemReliveTimes;
    public static int ReLiveTimes;
    public static string ScenceName;
}
public class UIData
{
    public static int ScreenWidth;
    public static int ScrrenHeight;
    public static bool ShowLogin;
}

public class PropertyData
{
    public int TypeID;
    public int Number;
    public int Price;
    public int PriceType;
    public string Name;
    public string Desc;
    public PropertyData(int _typeid, int _number,int _price,int _pricetype,string _name,string _desc)
    {
        TypeID = _typeid;
        Number = _number;
        Price = _price;
        PriceType = _pricetype;
        Name = _name;
        Desc = _desc;
    }
    public PropertyData()
    { }
}

public class NoticeData
{
    public int ID;
    public string Title;
    public string Content;
    public bool Essential = false;
}

public class SoundController
{
    public SoundController()
    {
    }

    /// <summary>
    /// The sound is skipped when GameSetting.s_bVoiceSet is false, except for type 3, which plays
    /// regardless. The camera object is found again on every call, and type indexes its AudioSource
    /// components in component order, so type must be below their count or the indexing throws.
    /// </summary>
    public static void Play(int type = 0)
    {
        if (!GameSetting.s_bVoiceSet && type != 3)
        {
            return;
        }
        AudioSource[] source = GameObject.Find("UI Root/Camera").transform.GetComponents<AudioSource>();
        source[type].Play();
    }

    /// <summary>
    /// Unlike Play, this stops the source whatever the voice setting.
    /// </summary>
    public static void CloseMusic(int type)
    {
        AudioSource[] source = GameObject.Find("UI Root/Camera").transform.GetComponents<AudioSource>();
        source[type].Stop();
    }
}

public class ResourceManager 
{
    public ResourceManager()
    {
    }
    
    /// <summary>
    /// True only between a finished Init and the next RemoveAll.
    /// </summary>
    public static bool bInited = false;
    public static ResStore m_ResBox = new ResStore();
    public static void Init()
    {
        // On a repeat call the store is cleared first, so the adds below start from an empty
        // store.
        if (bInited)
        {
            m_ResBox.ClearAll();
        }

        // Each prefab is loaded by its Resources path, cast to GameObject and stored under its
        // GAME_DEFINE key.
        m_ResBox.AddRes(GAME_DEFINE.CACTOR_MALIAO, (GameObject)Resources.Load("ACTOR/C_maliao8"));
        m_ResBox.AddRes(GAME_DEFINE.CACTOR_MALIAO7, (GameObject)Resources.Load("ACTOR/C_maliao7"));
        m_ResBox.AddRes(GAME_DEFINE.CACTOR_MALIAO6, (GameObject)Resources.Load("ACTOR/C_maliao6"));
        m_ResBox.AddRes(GAME_DEFINE.GFX_SPLASH, (GameObject)Resources.Load("GFX/CFXM_Splash"));
        m_ResBox.AddRes(GAME_DEFINE.UI_GFX_COIN, (GameObject)Resources.Load("UI/UI_COIN"));
        m_ResBox.AddRes(GAME_DEFINE.GFX_FIRE, (GameObject)Resources.Load("EFF/Fire"));

        m_ResBox.AddRes(GAME_DEFINE.CACTOR_BOSS_DRAGON, (GameObject)Resources.Load("NPC/C_wugui_fei"));

        bInited = true;
    }
    
    /// <summary>
    /// Resetting bInited makes the next Init skip ClearAll.
    /// </summary>
    public static void RemoveAll()
    {
        m_ResBox.RemoveAll();
        bInited = false;
    }
}

public class SCENE_INFO : MonoBehaviour
{
	public string SceneTitle = "场景2";
	public Vector3 StartPosition = Vector3.zero;
	public int StartAngle = 0;
	public float cannonBallTime = 5.0f;
}
