/*
 * Holds the player's saved state as static fields, most paired with a PlayerPrefs key constant,
 * and moves that state between memory and PlayerPrefs. LoadSetting reads every key in a fixed
 * order and falls back to first-run defaults when a key is absent. It parses the comma-separated
 * strings into arrays and dictionaries, recomputes stamina from the saved offline stamp, and
 * finally hands the table assets to their managers. Each Save method writes one field or group and
 * flushes with PlayerPrefs.Save; the collection savers first rebuild their string from the
 * dictionary. Timestamps are kept both as a "y,M,d,h,m,s," string and a six-int array that
 * CalculatePower and CalculateLeftMapTime compare with the clock. ClearSetting and ClearTaskDatas
 * reset fields and then write or delete their keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 游戏存储设置
/// </summary>
public class GameSetting
{
    /// <summary>
    /// 用户昵称
    /// </summary>
    public static string s_strUserName;
    /// <summary>
    /// Each const string is the PlayerPrefs key for the field beside it. The saved data lives under
    /// the literal text, so changing a key's text leaves earlier saves unread under the new key.
    /// </summary>
    public const string USER_NAME = "User_Name";
    /// <summary>
    /// Neither LoadSetting nor any Save method here reads or writes VERSION, so within this class
    /// s_strVersion keeps its initializer.
    /// </summary>
    public static string s_strVersion = "1.0.0";
    public const string VERSION = "Version";
    /// <summary>
    /// 用户唯一标识
    /// </summary>
    public static string s_strUserID;
    /// <summary>
    /// LoadSetting falls back to an empty string when this key is absent, and ClearSetting deletes
    /// the key, so the next load after a clear also yields an empty ID.
    /// </summary>
    public const string USER_ID = "User_ID";
    /// <summary>
    /// 选中的关卡ID
    /// </summary>
    public static int s_iSelectGateID;
    /// <summary>
    /// 充值金额
    /// </summary>
    public static string s_strPayType;
    /// <summary>
    /// 设备唯一码
    /// </summary>
    public static string s_strDeviceCode;
    /// <summary>
    /// Only SaveEmail writes this key. LoadSetting does not read it back, so s_strEmail is not
    /// restored from storage on launch.
    /// </summary>
    public const string USER_EMAIL = "User_Email";
    /// <summary>
    /// 邮箱
    /// </summary>
    public static string s_strEmail;
    /// <summary>
    /// Not stored in PlayerPrefs. LoadSetting fills it only when it is still null or empty at that
    /// moment, so a value set earlier is kept.
    /// </summary>
    public static string s_strUserAgent;
    /// <summary>
    /// LoadSetting defaults this to true when FIRST_LOGIN is absent. No method in this class writes
    /// FIRST_LOGIN, and ClearSetting leaves it untouched.
    /// </summary>
    public static bool s_bFirstLogin;
    /// <summary>
    /// 首次登录
    /// </summary>
    public const string FIRST_LOGIN = "FirstLogin";
    /// <summary>
    /// The string form is "year,month,day,hour,minute,second," with a trailing comma, and
    /// s_arrLoadingTime holds the same six numbers in that order.
    /// </summary>
    public static string s_strLoadingTime;
    public const string LOADING_TIME = "LoadingTime";
    public static int[] s_arrLoadingTime = new int[6];
    /// <summary>
    /// The offline stamp. CalculatePower reads s_arrUnderLineTime, and when no stamp was ever
    /// loaded or set the array is all zeros.
    /// </summary>
    public static string s_strUnderLineTime;
    public const string UNDERLINE_TIME = "UnderLineTime";
    public static int[] s_arrUnderLineTime = new int[6];
    /// <summary>
    /// Falls back to 1, not 0, when no value has been saved, and ClearSetting also writes 1.
    /// </summary>
    public static int s_iLoginDays;
    public const string LOGIN_DAYS = "LoginDays";
    /// <summary>
    /// Sound and music flags default to true on a first run and after ClearSetting, and they are
    /// saved together by SaveMusicAndVoice.
    /// </summary>
    public static bool s_bVoiceSet;
    public const string VOICE_SET = "VoiceSet";
    public static bool s_bMusicSet;
    public const string MUSIC_SET = "MusicSet";
    /// <summary>
    /// Gold and diamonds fall back to 0 and are each written by their own Save method.
    /// </summary>
    public static int s_iGoldNumber;
    public const string GOLD_NUMBER = "GoldNumber";
    public static int s_iDiamondNumber;
    public const string DIAMOND_NUMBER = "Diamond_Number";
    /// <summary>
    /// 体力上限
    /// </summary>
    public  static int s_iPowerMax=10;
    /// <summary>
    /// Stamina count. A first run starts it at s_iPowerMax, and CalculatePower raises it toward
    /// that cap from the time spent offline.
    /// </summary>
    public static int s_iPowerNumber;
    public const string POWER_NUMBER = "PowerNumber";
    /// <summary>
    /// POWER_MAX is never read or written here, so the cap comes only from s_iPowerMax's
    /// initializer of 10.
    /// </summary>
    public const string POWER_MAX = "Powermax";
    /// <summary>
    /// Seconds left until the next stamina point. CalculatePower counts each point as 1800 seconds
    /// and sets this to 0 whenever stamina is full.
    /// </summary>
    public static float s_fCountDown;
    public const string COUNT_DOWN = "Count_Down";
    /// <summary>
    /// Stored as "mapId,value," pairs. s_dicMapData is keyed by map id and is rebuilt by UpdateDic
    /// on load and serialized by SaveMapDatas.
    /// </summary>
    public static string s_strMapData;
    public const string MAP_DATA = "MapData";
    public static Dictionary<int, int> s_dicMapData = new Dictionary<int, int>();
    /// <summary>
    /// Falls back to 1 when absent, and ClearSetting also writes 1.
    /// </summary>
    public static int s_iChallengeGateID;
    public const string CHALLENGE_GATE_ID = "ChallengeGateID";
    /// <summary>
    /// Same six-part layout as the login stamp. SaveOpenMapTime writes it, and a year slot still at
    /// 0 makes CalculateLeftMapTime return 0.
    /// </summary>
    public static string s_strOpenMapTime;
    public const string OPEN_MAP_TIME = "OpenMapTime";
    public static int[] s_arrOpenMapTime=new int[6];
    /// <summary>
    /// 是否购买去广告
    /// </summary>
    public static bool s_bDeleteAD;
    /// <summary>
    /// Purchase flags are stored as int 1 or 0 and default to false.
    /// </summary>
    public const string DELETE_AD = "Delete_AD";
    /// <summary>
    /// 是否购买二倍积金
    /// </summary>
    public static bool s_bDoubleGold;
    public const string DOUBLE_GOLD = "DoubleGold";
    /// <summary>
    /// 英雄属性（英雄下标、升级水晶数量）
    /// </summary>
    public static string s_strHeroProperty;
    /// <summary>
    /// The key is stored under the literal text shown, not under the constant's name. Each hero
    /// record has eight fields: hero, type, shield, magnet, sprint, score levels, unlock as 1 or 0,
    /// and collect count.
    /// </summary>
    public const string HERO_PROPERTY = "HerProperty";
    /// <summary>
    /// 英雄属性（[英雄下标（角色库角色）、类型（"面板"）]、英雄属性类）
    /// </summary>
    public static Dictionary<int[], HeroProperty> s_dicHeroProperty=new Dictionary<int[], HeroProperty>();
    /// <summary>
    /// 上次选中的英雄下标（默认选中0，对应数组下标1）和面板属性（-1天使，0面板，1装备，2宠物）
    /// </summary>
    public static string s_strHeroSelect;
    /// <summary>
    /// Stored as "hero,type". LoadSetting fills s_arrHeroSelect from it, and SaveHeroSelect writes
    /// slots 0 and 1 back.
    /// </summary>
    public const string HERO_SELECT = "HeroSelect";
    public static int[] s_arrHeroSelect=new int[2];
    /// <summary>
    /// Lifetime records below fall back to 0 and are written one key at a time by their own Save
    /// methods.
    /// </summary>
    public static int s_iFarthestDistance;
    public const string FARTHEST_DISTANCE = "Farthest_Distance";
    /// <summary>
    /// AddAchieveTaskInfo raises this count for add_CiTie and saves it at once.
    /// </summary>
    public static int s_iMagnetNumber;
    public const string MAGNET_NUMBER = "MagnetNumber";
    public static int s_iMaxScore;
    public const string MAX_SCORE = "MaxScore";
    /// <summary>
    /// AddAchieveTaskInfo raises this for add_DeadTime and saves it at once.
    /// </summary>
    public static int s_iDeathTimes;
    public const string DEATH_TIMES = "DeathTimes";
    /// <summary>
    /// AddAchieveTaskInfo raises this for add_SpecialGlod and saves it through
    /// SaveRandomGoldNumber.
    /// </summary>
    public static int s_iRandomGold;
    public const string RANDOM_GOLD = "RandomGold";
    /// <summary>
    /// Falls back to 0, and ClearSetting writes 0.
    /// </summary>
    public static int s_iUnlockHero;
    public const string UNLOCK_HERO = "UnlockHero";
	/// <summary>
	/// In-game pickup totals. Of these, only the shield count is raised in this class, by
	/// AddAchieveTaskInfo for add_WuDi.
	/// </summary>
	public static int s_iGameGetGold;
	public const string GAME_GET_GOLD = "Game_Get_Gold";
	public static int s_iGameGetShield;
	public const string GAME_GET_SHIELD = "Game_Get_Shield";
	public static int s_iGameGetGreenMushroom;
    public const string GAME_GET_GREENMUSHROOM = "Game_Get_GreenMushroom";
	/// <summary>
	/// 成就领取信息
	/// </summary>
	public static string s_strAchieveGain;
    /// <summary>
    /// Stored as "type,count," pairs and mirrored in s_dicAchieveGain. SaveAchieveGain serializes
    /// the dictionary back over the string.
    /// </summary>
    public const string ACHIEVE_GAIN = "AchieveGain";
    public static Dictionary<int, int> s_dicAchieveGain = new Dictionary<int, int>();

    /// <summary>
    /// 等级
    /// </summary>
    public static int s_iRoleLevel;
    /// <summary>
    /// Level and experience are written together by SaveRoleLevelAndExp. s_iRoleMaxLevel is not
    /// consulted by any method here.
    /// </summary>
    public static int s_iRoleExp;
    /// <summary>
    /// 最大等级
    /// </summary>
    public static int s_iRoleMaxLevel=50;
    public const string ROLE_LEVEL = "RoleLevel";
    public const string ROLE_EXP = "Role_Exp";

    /// <summary>
    /// Stored as "taskId,typeId," pairs. s_dicTask holds the pairs in memory, and GetTaskDic fills
    /// it with three random picks.
    /// </summary>
    public static string s_strTask;
    public const string TASK = "Task";
    /// <summary>
    /// Task progress counters fall back to 0. ClearTaskDatas zeroes and writes all twelve of them.
    /// </summary>
    public static int s_iTaskGold;
    public const string TASK_GOLD = "TaskGold";
    public static int s_iTaskDistance;
    public const string TASK_DISTANCE = "TaskDistance";
    public static int s_iTaskScore;
    public const string TASK_SCORE = "TaskScore";
    public static int s_iTaskMagnet;
    public const string TASK_MAGNET = "TaskMagnet";
    public static int s_iTaskStar;
    public const string TASK_STAR = "TaskStar";
    public static int s_iTaskRelive;
    public const string TASK_RELIVE = "TaskRelive";
    public static int s_iTaskBOSS;
    public const string TASK_BOSS = "TaskBOSS";
    public static int s_iTaskRunTims;
    public const string TASK_RUN_TIMES = "TaskRunTimes";
    public static int s_iTaskDash;
    public const string TASK_DASH = "Task_Dash";
    public static int s_iTaskShield;
    public const string TASK_SHIELD = "Task_Shield";
    public static int s_iTaskJump;
    public const string TASK_JUMP = "Task_Jump";
    public static int s_iTaskSquat;
    public const string TASK_SQUAT = "Task_Squat";

    /// <summary>
    /// Keyed by a task id from 1 to 9 with a type from 1 to 3 when it is filled by GetTaskDic.
    /// </summary>
    public static Dictionary<int, int> s_dicTask = new Dictionary<int, int>();
    /// <summary>
    /// Cleared to false by ClearTaskDatas and written alone by SaveGainTaskReward.
    /// </summary>
    public static bool s_bGainTaskReward = false;
    public const string GAIN_TASK_REWARD = "GainTaskReward";
    /// <summary>
    /// 是否是新手玩家
    /// </summary>
    public static bool s_bNewGuide = false;
    /// <summary>
    /// Both guide flags default to true when absent and after ClearSetting, so a new or cleared
    /// player gets the guides again.
    /// </summary>
    public const string NEW_GUIDE = "New_Guide";
    public static bool s_bUINewGuide = false;
    public const string NEW_UIGUIDE = "New_UIGuide";

    /// <summary>
    /// Keyed by property id, with a count as the value. The first-run default is ids 10001 to 10004
    /// at 0, and SavePropertyInfo writes the pairs back.
    /// </summary>
    public static Dictionary<int, int> s_dicPropertyInfo = new Dictionary<int, int>();
    public static string s_strPropertyInfo;
    public const string PROPERTY_INFO = "Property_Info";
    /// <summary>
    /// Mail and rank lists live only in memory. Nothing in this class loads or saves them.
    /// </summary>
    public static List<RPC_Protocol.tagMailInfo> MailList = new List<RPC_Protocol.tagMailInfo>();
    public static List<RPC_Protocol.tagRankInfo> RankList = new List<RPC_Protocol.tagRankInfo>();

    /// <summary>
    /// Created once with the arguments shown. This class does not save it.
    /// </summary>
    public static TaskChallengeRecord s_TaskChallengeRecord = new TaskChallengeRecord(0, null,0);
    /// <summary>
    /// 玩家是否已购买新手礼包
    /// </summary>
    public static bool s_bBuyNewPlayerGift;
    /// <summary>
    /// Stored as int 1 or 0. It is written by SaveNewPlayerGift and reset to 0 by ClearSetting.
    /// </summary>
    public const string New_PLAYER_GIFT = "New_Player_Gift";
    /// <summary>
    /// 读取游戏设置
    /// </summary>
    public static void LoadSetting()
    {
		// A fixed fallback string is used only when nothing else has set the user agent before
		// loading.
		if(string.IsNullOrEmpty(s_strUserAgent))
		{
			s_strUserAgent="1.0.0;android;4.3.1;wifi;N7100;xxddff";
		}
        // Read from the device on each load. It is never written to PlayerPrefs here.
        s_strDeviceCode = SystemInfo.deviceUniqueIdentifier;
        // Boolean flags are stored as int 1 or 0. Any other stored int reads back as false.
        if(PlayerPrefs.HasKey(New_PLAYER_GIFT))
        {
            s_bBuyNewPlayerGift = PlayerPrefs.GetInt(New_PLAYER_GIFT) == 1 ? true : false;
        }
        else
        {
            s_bBuyNewPlayerGift = false;
        }
        if (PlayerPrefs.HasKey(USER_NAME))
        {
            s_strUserName = PlayerPrefs.GetString(USER_NAME);
        }
        else
        {
            // This placeholder is used only in memory until SaveUserName writes a name.
            s_strUserName = "暂无昵称";
        }

        if (PlayerPrefs.HasKey(ROLE_LEVEL))
        {
            s_iRoleLevel = PlayerPrefs.GetInt(ROLE_LEVEL);
        }
        else
        {
            // A first run starts at level 1 with 0 experience.
            s_iRoleLevel = 1;
        }
        if (PlayerPrefs.HasKey(ROLE_EXP))
        {
            s_iRoleExp = PlayerPrefs.GetInt(ROLE_EXP);
        }
        else
        {
            s_iRoleExp = 0;
        }

        if (PlayerPrefs.HasKey(FIRST_LOGIN))
        {
            s_bFirstLogin = PlayerPrefs.GetInt(FIRST_LOGIN) == 1 ? true : false;
        }
        else
        {
            // An absent key counts as a first login.
            s_bFirstLogin = true;
        }
        if (PlayerPrefs.HasKey(USER_ID))
        {
            s_strUserID = PlayerPrefs.GetString(USER_ID);
        }
        else
        {
            s_strUserID = string.Empty;
        }
        if (PlayerPrefs.HasKey(UNLOCK_HERO))
        {
            s_iUnlockHero = PlayerPrefs.GetInt(UNLOCK_HERO);
        }
        else
        {
            s_iUnlockHero = 0;
        }
        //登陆时间
        if (PlayerPrefs.HasKey(LOADING_TIME))
        {
            // The saved string ends with a comma, so the split yields a final empty piece. The
            // empty check skips it, so i advances only for real values.
            s_strLoadingTime = PlayerPrefs.GetString(LOADING_TIME);
            string[] strTime = s_strLoadingTime.Split(',');
            int i = 0;
            foreach(string v in strTime)
            {
                if (v != string.Empty)
                {
                    // A piece that does not parse leaves 0 in its slot, and i still advances, so
                    // the later values keep their positions. The array has six slots, so at most
                    // six non-empty values fit.
                    int.TryParse(v, out s_arrLoadingTime[i]);
                    i++;
                }
            }
        }
        else
        {
            // The "s" sortable format splits on '-', 'T' and ':' into exactly six parts, for
            // example "2020-03-05T14:07:09" becomes 2020,03,05,14,07,09. Leading zeros parse away.
            string[] strTime = DateTime.Now.ToString("s").Split(new char[] { '-', 'T', ':' });
            // This branch fills both forms from the current time but does not save them.
            // SaveLoadingTime is what writes LOADING_TIME.
            s_strLoadingTime = strTime[0] + "," + strTime[1] + ","
                + strTime[2] + "," + strTime[3] + ","
                + strTime[4] + "," + strTime[5] + ",";
            int i = 0;
            foreach (string v in strTime)
            {
                // All six pieces are non-empty here, so slot 0 gets the year through slot 5 the
                // second.
                int.TryParse(v, out s_arrLoadingTime[i]);
                i++;
            }
        }
        //断线时间
        if (PlayerPrefs.HasKey(UNDERLINE_TIME))
        {
            // Parsed the same way as the login stamp, filling s_arrUnderLineTime in order.
            s_strUnderLineTime = PlayerPrefs.GetString(UNDERLINE_TIME);
            string[] strTime = s_strUnderLineTime.Split(',');
            int i = 0;
            foreach (string v in strTime)
            {
                if (v != string.Empty)
                {
                    int.TryParse(v, out s_arrUnderLineTime[i]);
                    i++;
                }
            }
        }
        else
        {
            // Only the string is cleared. s_arrUnderLineTime keeps its current contents, which are
            // zeros on a fresh launch.
            s_strUnderLineTime = string.Empty;
        }
        if (PlayerPrefs.HasKey(LOGIN_DAYS))
        {
            s_iLoginDays = PlayerPrefs.GetInt(LOGIN_DAYS);
        }
        else
        {
            s_iLoginDays = 1;
        }
        if (PlayerPrefs.HasKey(VOICE_SET))
        {
            s_bVoiceSet = PlayerPrefs.GetInt(VOICE_SET) == 1 ? true : false;
        }
        else
        {
            s_bVoiceSet = true;
        }
        if (PlayerPrefs.HasKey(MUSIC_SET))
        {
            s_bMusicSet = PlayerPrefs.GetInt(MUSIC_SET) == 1 ? true : false;
        }
        else
        {
            s_bMusicSet = true;
        }
        if (PlayerPrefs.HasKey(GOLD_NUMBER))
        {
            s_iGoldNumber = PlayerPrefs.GetInt(GOLD_NUMBER);
        }
        else
        {
            s_iGoldNumber = 0;
        }
        if (PlayerPrefs.HasKey(DIAMOND_NUMBER))
        {
            s_iDiamondNumber = PlayerPrefs.GetInt(DIAMOND_NUMBER);
        }
        else
        {
            s_iDiamondNumber = 0;
        }
        if (PlayerPrefs.HasKey(POWER_NUMBER))
        {
            s_iPowerNumber = PlayerPrefs.GetInt(POWER_NUMBER);
        }
        else
        {
            // A first run starts with full stamina.
            s_iPowerNumber = s_iPowerMax;
        }
        if (PlayerPrefs.HasKey(COUNT_DOWN))
        {
            s_fCountDown = PlayerPrefs.GetFloat(COUNT_DOWN);
        }
        else
        {
            // On a first run CalculatePower then sees full stamina and sets this back to 0, so
            // 1800 does not survive the load.
            s_fCountDown = 1800.0f;
        }

        // The map string holds id,value pairs. UpdateDic rebuilds s_dicMapData from it.
        if (PlayerPrefs.HasKey(MAP_DATA))
        {
            // UpdateDic replaces s_dicMapData with a new dictionary built from this string.
            s_strMapData = PlayerPrefs.GetString(MAP_DATA);

            //完善Dictionary
            UpdateDic();
        }
        else
        {
            // On a first run, maps 1 to 30 are seeded with 0. This assumes s_dicMapData is still
            // empty, because Add throws on a duplicate key.
            for (int i = 1; i <= 30; i++)
            {
                s_dicMapData.Add(i, 0);
                // C# concatenation treats the null starting string as empty, so this builds
                // "1,0,2,0,...,30,0,". It is stored only when SaveMapDatas runs.
                s_strMapData += i.ToString() + ","+"0"+",";
            }
        }
        if (PlayerPrefs.HasKey(CHALLENGE_GATE_ID))
        {
            s_iChallengeGateID=PlayerPrefs.GetInt(CHALLENGE_GATE_ID);
        }
        else
        {
            // With no saved value, gate 1 is the challenge gate.
            s_iChallengeGateID = 1;
        }
        // The open-map time uses the same six-int layout as the login time and is read by
        // CalculateLeftMapTime.
        if (PlayerPrefs.HasKey(OPEN_MAP_TIME))
        {
            s_strOpenMapTime = PlayerPrefs.GetString(OPEN_MAP_TIME);
            string[] strTime = s_strOpenMapTime.Split(',');
            int i = 0;
            foreach (string v in strTime)
            {
                if (v != string.Empty)
                {
                    int.TryParse(v, out s_arrOpenMapTime[i]);
                    i++;
                }
            }
        }
        else
        {
            // Only the string is cleared. s_arrOpenMapTime keeps its current values, so on a fresh
            // launch its year slot is 0.
            s_strOpenMapTime = string.Empty;
        }
        //[英雄下标,类型]  [盾等级,吸铁石等级,冲刺等级,增幅等级]
        //[是否解锁,默认第一个解锁]  [水晶个数]
        if (PlayerPrefs.HasKey(HERO_PROPERTY))
        {
            s_strHeroProperty = PlayerPrefs.GetString(HERO_PROPERTY);
            string[] strHeros = s_strHeroProperty.Split(',');
            // Records are read eight pieces at a time. For example, "1,0,2,1,0,0,1,5," splits into
            // nine pieces: i=0 reads the record, and i=8 is the trailing empty piece, which the
            // check below skips.
            for(int i = 0; i < strHeros.Length; i+=8)
            {
                HeroProperty heroProperty = new HeroProperty();
                int[] roleIndex = new int[2];
                // A record whose first field is empty or not a number is skipped whole, and its
                // other seven fields are not read.
                if (strHeros[i] != string.Empty&&
                    int.TryParse(strHeros[i],out roleIndex[0]))
                {
                    int.TryParse(strHeros[i + 1], out roleIndex[1]);
                    int.TryParse(strHeros[i + 2], out heroProperty.Shieldlevel);
                    int.TryParse(strHeros[i + 3], out heroProperty.MagnetLevel);
                    int.TryParse(strHeros[i + 4], out heroProperty.SprintLevel);
                    int.TryParse(strHeros[i + 5], out heroProperty.ScoreLevel);
                    int iUnlock;
                    int.TryParse(strHeros[i + 6], out iUnlock);
                    // Only a stored 1 unlocks the hero. Any other number reads as locked.
                    heroProperty.Unlock = iUnlock == 1 ? true : false;
                    int.TryParse(strHeros[i + 7], out heroProperty.CollectNum);
                    // The key is a fresh int[], and arrays compare by reference. This check
                    // therefore only catches the same instance, and stored lookups must go through
                    // GetHeroProperty.
                    if (s_dicHeroProperty.ContainsKey(roleIndex))
                    {
                        Debug.LogError("Same Key:" + roleIndex);
                    }
                    else
                    {
                        s_dicHeroProperty.Add(roleIndex, heroProperty);
                    }
                }
            }
        }
        else
        {
            // The string stays empty until SaveHeroProperty writes the fifteen default records.
            s_strHeroProperty = string.Empty;
            // First-run default: heroes 1 to 5, each with types 0 to 2, gives 15 entries. Only
            // hero 1 type 0 starts unlocked.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int[] roleIndex = new int[2];
                    HeroProperty heroProperty;
                    if (i == 0 && j == 0)
                    {
                        heroProperty = new HeroProperty(0, 0, 0, 0, true,0);
                    }
                    else
                    {
                        heroProperty = new HeroProperty(0, 0, 0, 0, false, 0);
                    }
                    roleIndex[0] = i + 1;
                    roleIndex[1] = j;
                    s_dicHeroProperty.Add(roleIndex, heroProperty);
                }
            }
        }
        // This runs after the offline time and the power values are loaded, because CalculatePower
        // reads both.
        CalculatePower();
        if (PlayerPrefs.HasKey(DELETE_AD))
        {
            s_bDeleteAD = PlayerPrefs.GetInt(DELETE_AD) == 1 ? true : false;
        }
        else
        {
            s_bDeleteAD = false;
        }
        if (PlayerPrefs.HasKey(DOUBLE_GOLD))
        {
            s_bDoubleGold = PlayerPrefs.GetInt(DOUBLE_GOLD) == 1 ? true : false;
        }
        else
        {
            s_bDoubleGold = false;
        }
        // The stored selection is "hero,type".
        if (PlayerPrefs.HasKey(HERO_SELECT))
        {
            // The string must hold exactly two values, because s_arrHeroSelect has two slots.
            s_strHeroSelect = PlayerPrefs.GetString(HERO_SELECT);
            string[] heroSelect = s_strHeroSelect.Split(',');
            int i = 0;
            foreach(string v in heroSelect)
            {
                // An empty piece stops the whole of LoadSetting here. Every setting after this
                // point, including the table loads, is then left unread.
                if (string.IsNullOrEmpty(v))
                {
                    Debug.Log("heroselect error");
                    return;
                }
                // Parsing writes into the existing two-slot array. A piece that fails to parse
                // leaves 0 in its slot.
                int.TryParse(v,out s_arrHeroSelect[i]);
                i++;
            }
        }
        else
        {
            // The default selects hero 1 with panel type 0.
            s_arrHeroSelect = new int[2] { 1, 0 };
        }
        // The lifetime records from here down fall back to 0 when their key is absent.
        if (PlayerPrefs.HasKey(FARTHEST_DISTANCE))
        {
            s_iFarthestDistance = PlayerPrefs.GetInt(FARTHEST_DISTANCE);
        }
        else
        {
            s_iFarthestDistance = 0;
        }
        if (PlayerPrefs.HasKey(MAGNET_NUMBER))
        {
            s_iMagnetNumber = PlayerPrefs.GetInt(MAGNET_NUMBER);
        }
        else
        {
            s_iMagnetNumber = 0;
        }
        if (PlayerPrefs.HasKey(GAME_GET_GOLD))
        {
            s_iGameGetGold = PlayerPrefs.GetInt(GAME_GET_GOLD);
        }
        else
        {
            s_iGameGetGold = 0;
        }
        if (PlayerPrefs.HasKey(GAME_GET_SHIELD))
        {
            s_iGameGetShield = PlayerPrefs.GetInt(GAME_GET_SHIELD);
        }
        else
        {
            s_iGameGetShield = 0;
        }
        if (PlayerPrefs.HasKey(GAME_GET_GREENMUSHROOM))
        {
            s_iGameGetGreenMushroom = PlayerPrefs.GetInt(GAME_GET_GREENMUSHROOM);
        }
        else
        {
            s_iGameGetGreenMushroom = 0;
        }
        if (PlayerPrefs.HasKey(MAX_SCORE))
        {
            s_iMaxScore = PlayerPrefs.GetInt(MAX_SCORE);
        }
        else
        {
            s_iMaxScore = 0;
        }
        if (PlayerPrefs.HasKey(DEATH_TIMES))
        {
            s_iDeathTimes = PlayerPrefs.GetInt(DEATH_TIMES);
        }
        else
        {
            s_iDeathTimes = 0;
        }
        if (PlayerPrefs.HasKey(RANDOM_GOLD))
        {
            s_iRandomGold = PlayerPrefs.GetInt(RANDOM_GOLD);
        }
        else
        {
            s_iRandomGold = 0;
        }
        // Achievement pairs are type,count. A repeated type keeps the last value read.
        if (PlayerPrefs.HasKey(ACHIEVE_GAIN))
        {
            s_strAchieveGain = PlayerPrefs.GetString(ACHIEVE_GAIN);
            string[] strAchieveGain = s_strAchieveGain.Split(',');
            // A trailing comma gives an odd piece count whose last piece is empty. The empty check
            // skips it, so i+1 is read only for a non-empty type; "3,2," reads type 3 with count
            // 2.
            for (int i = 0; i < strAchieveGain.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(strAchieveGain[i]))
                {
                    int iAchieveType;
                    int.TryParse(strAchieveGain[i], out iAchieveType);
                    int iCount;
                    int.TryParse(strAchieveGain[i + 1], out iCount);
                    if(s_dicAchieveGain.ContainsKey(iAchieveType))
                    {
                        s_dicAchieveGain.Remove(iAchieveType);
                    }
                    s_dicAchieveGain.Add(iAchieveType,iCount);
                }
            }
        }
        else
        {
            // First-run achievements are types 1 to 27, each set to 1 in the dictionary. The
            // string built here writes 0 for each type, and it is not saved until SaveAchieveGain
            // runs.
            for (int i = 1; i <= 27; i++)
            {
                s_dicAchieveGain.Add(i, 1);
                s_strAchieveGain += i.ToString() + "," + "0"+",";
            }
        }

        // Task pairs are id,type. Add throws if the saved string repeats an id.
        if (PlayerPrefs.HasKey(TASK))
        { 
            s_strTask = PlayerPrefs.GetString(TASK);
            string[] strTask = s_strTask.Split(',');
            for (int i = 0; i < strTask.Length; i += 2)
            {
                // The trailing empty piece is skipped here, the same way the achievement pairs are
                // handled.
                if (!string.IsNullOrEmpty(strTask[i]))
                {
                    int iTaskID;
                    int.TryParse(strTask[i], out iTaskID);
                    int iTypeID;
                    int.TryParse(strTask[i + 1], out iTypeID);
                    // LoadSetting adds into the static dictionaries without clearing them, so it
                    // expects to run once, while they are still empty.
                    s_dicTask.Add(iTaskID, iTypeID);
                }
            }
        }
        else
        {
            // With no saved tasks, three are rolled and saved at once so the same set survives a
            // restart.
            GetTaskDic();
            SaveTask();
        }

        // Each task counter from here down falls back to 0 when its key is absent, which is the
        // same value ClearTaskDatas writes.
        if (PlayerPrefs.HasKey(TASK_GOLD))
        {
            s_iTaskGold = PlayerPrefs.GetInt(TASK_GOLD);
        }
        else
        {
            s_iTaskGold = 0;
        }

        if (PlayerPrefs.HasKey(TASK_DISTANCE))
        {
            s_iTaskDistance = PlayerPrefs.GetInt(TASK_DISTANCE);
        }
        else
        {
            s_iTaskDistance = 0;
        }
        if (PlayerPrefs.HasKey(TASK_SCORE))
        {
            s_iTaskScore = PlayerPrefs.GetInt(TASK_SCORE);
        }
        else
        {
            s_iTaskScore = 0;
        }
        if (PlayerPrefs.HasKey(TASK_MAGNET))
        {
            s_iTaskMagnet = PlayerPrefs.GetInt(TASK_MAGNET);
        }
        else
        {
            s_iTaskMagnet = 0;
        }
        if (PlayerPrefs.HasKey(TASK_BOSS))
        {
            s_iTaskBOSS = PlayerPrefs.GetInt(TASK_BOSS);
        }
        else
        {
            s_iTaskBOSS = 0;
        }
        if (PlayerPrefs.HasKey(TASK_RUN_TIMES))
        {
            s_iTaskRunTims = PlayerPrefs.GetInt(TASK_RUN_TIMES);
        }
        else
        {
            s_iTaskRunTims = 0;
        }
        if (PlayerPrefs.HasKey(TASK_JUMP))
        {
            s_iTaskJump = PlayerPrefs.GetInt(TASK_JUMP);
        }
        else
        {
            s_iTaskJump = 0;
        }
        if (PlayerPrefs.HasKey(TASK_SQUAT))
        {
            s_iTaskSquat = PlayerPrefs.GetInt(TASK_SQUAT);
        }
        else
        {
            s_iTaskSquat = 0;
        }
        if (PlayerPrefs.HasKey(TASK_SHIELD))
        {
            s_iTaskShield = PlayerPrefs.GetInt(TASK_SHIELD);
        }
        else
        {
            s_iTaskShield = 0;
        }
        if (PlayerPrefs.HasKey(TASK_DASH))
        {
            s_iTaskDash = PlayerPrefs.GetInt(TASK_DASH);
        }
        else
        {
            s_iTaskDash = 0;
        }
        if (PlayerPrefs.HasKey(TASK_STAR))
        {
            s_iTaskStar = PlayerPrefs.GetInt(TASK_STAR);
        }
        else
        {
            s_iTaskStar = 0;
        }
        if (PlayerPrefs.HasKey(TASK_RELIVE))
        {
            s_iTaskRelive = PlayerPrefs.GetInt(TASK_RELIVE);
        }
        else
        {
            s_iTaskRelive = 0;
        }
        if (PlayerPrefs.HasKey(GAIN_TASK_REWARD))
        {
            s_bGainTaskReward = PlayerPrefs.GetInt(GAIN_TASK_REWARD) == 1 ? true : false;
        }
        else
        {
            s_bGainTaskReward = false;
        }
        if (PlayerPrefs.HasKey(NEW_GUIDE))
        {
            s_bNewGuide = PlayerPrefs.GetInt(NEW_GUIDE) == 1 ? true : false;
        }
        else
        {
            // An absent key means the player still gets the gameplay guide.
            s_bNewGuide = true;
        }

        if (PlayerPrefs.HasKey(NEW_UIGUIDE))
        {
            s_bUINewGuide = PlayerPrefs.GetInt(NEW_UIGUIDE) == 1 ? true : false;
        }
        else
        {
            s_bUINewGuide = true;
        }

        // Property pairs are id,count. A duplicate id is logged and the first value kept.
        if(PlayerPrefs.HasKey(PROPERTY_INFO))
        {
            s_strPropertyInfo = PlayerPrefs.GetString(PROPERTY_INFO);
            string[] strProperty = s_strPropertyInfo.Split(',');
            for (int i = 0; i < strProperty.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(strProperty[i]))
                {
                    int iPropertyID;
                    int.TryParse(strProperty[i], out iPropertyID);
                    int iCount;
                    int.TryParse(strProperty[i + 1], out iCount);
                    // A later pair with the same id is ignored after the error is logged.
                    if(!s_dicPropertyInfo.ContainsKey(iPropertyID))
                    {
                        s_dicPropertyInfo.Add(iPropertyID, iCount);
                    }
                    else
                    {
                        Debug.LogError("Same Key In Property!");
                    }
                }
            }
        }
        else
        {
            s_strPropertyInfo = string.Empty;
            // The default property ids are 10001 to 10004, each with a count of 0.
            for(int i = 1; i <= 4; i++)
            {
                // These defaults stay in memory only. s_strPropertyInfo remains empty until
                // SavePropertyInfo writes them.
                s_dicPropertyInfo.Add(i + 10000, 0);
            }
        }

        // Each table asset must exist under Resources/TABLE. A missing asset gives null, and
        // reading .text on it throws.
        TextAsset text = Resources.Load("TABLE/table_gift", typeof(TextAsset)) as TextAsset;
        // Each manager is reached through GetInstance and given the asset's full text. Parsing
        // that text is left to the manager.
        GiftTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_hero", typeof(TextAsset)) as TextAsset;
        HeroTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_tips", typeof(TextAsset)) as TextAsset;
        TipsTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_title", typeof(TextAsset)) as TextAsset;
        TitleTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_task", typeof(TextAsset)) as TextAsset;
        TaskTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_achieve", typeof(TextAsset)) as TextAsset;
        AchieveTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_rank", typeof(TextAsset)) as TextAsset;
        RankTableManager.GetInstance().LoadText(text.text);
        text = Resources.Load("TABLE/table_sensitiveword", typeof(TextAsset)) as TextAsset;
        PlayerNameSensitiveWordTableManager.GetInstance().LoadText(text.text);
        text=Resources.Load("TABLE/table_mapaward",typeof(TextAsset)) as TextAsset;
        MapAwardTableManager.GetInstance().LoadText(text.text);
    }

    /// <summary>
    /// 成就任务
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public static void AddAchieveTaskInfo(AchieveTaskType type,int count=1)
    {
        // Seven cases change a counter: magnet, shield, gold rain, death, distance, score and
        // gold. Each adds count and saves that one key at once, and every other case, including
        // default, does nothing. A negative count lowers the counter, and nothing here clamps it.
        switch (type)
        {
            case AchieveTaskType.add_GreeMushRoom:
                break;
            case AchieveTaskType.add_RedMushoRoom:
                break;
            case AchieveTaskType.add_CiTie:     //吸铁石
                // add_CiTie raises the lifetime s_iMagnetNumber, not the task counter
                // s_iTaskMagnet.
                s_iMagnetNumber += count;
                SaveMagnetNumber();
                break;
            case AchieveTaskType.add_WuDi:      //无敌
                // add_WuDi raises s_iGameGetShield, not the task counter s_iTaskShield.
                s_iGameGetShield += count;
                SaveGameGetShield();
                break;
            case AchieveTaskType.add_SpecialGlod:   //金币雨
                // add_SpecialGlod feeds s_iRandomGold.
                s_iRandomGold += count;
                SaveRandomGoldNumber();
                break;
            case AchieveTaskType.add_DeadTime: //死亡次数
                s_iDeathTimes += count;
                SaveDeathTimes();
                break;
            case AchieveTaskType.task_Dis: //累计路程
                // The task cases feed the task counters that ClearTaskDatas resets.
                s_iTaskDistance+=count;SaveTaskDistance();
                break;
            case AchieveTaskType.task_Score: //得分  
                s_iTaskScore+=count;
                SaveTaskScore();
                break;
            case AchieveTaskType.task_Glod:    //金币
                s_iTaskGold+=count;
                SaveTaskGold();
                break;
            case AchieveTaskType.task_UseSprint:
                break;
            case AchieveTaskType.task_UseCiTie:
                break;
            case AchieveTaskType.task_UseBigger:
                break;
            case AchieveTaskType.task_UseRunFaster:
                break;
            case AchieveTaskType.task_UseWuDi:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The enum order defines the int values. Reordering it changes the meaning of any value
    /// already stored elsewhere as an int.
    /// </summary>
    public enum AchieveTaskType
    {
       /// <summary>
       /// Counting in declaration order, add_GreeMushRoom is 0 and task_UseWuDi is 13.
       /// </summary>
       add_GreeMushRoom,
       add_RedMushoRoom,
       add_CiTie,
       add_WuDi,
       add_DeadTime,
       add_SpecialGlod,
       task_Dis,
       task_Score,
       task_Glod,
       task_UseSprint,
       task_UseCiTie,
       task_UseBigger,
       task_UseRunFaster,
       task_UseWuDi
    }
    /// <summary>
    /// 清除设置
    /// </summary>
    public static void ClearSetting()
    {
        // This runs first because ClearTaskDatas saves its own keys.
        ClearTaskDatas();
        // Clearing the stamp strings and writing them back means the next LoadSetting finds the
        // keys but no values, so the arrays keep their current contents.
        s_strLoadingTime = string.Empty;
        s_strUnderLineTime = string.Empty;
        s_iLoginDays = 1;
        s_iGoldNumber = 0;
        // The literal 10 equals s_iPowerMax's initializer, so stamina is reset to the cap.
        s_iPowerNumber = 10;
        s_iDiamondNumber = 0;
        s_bVoiceSet = true;
        s_bMusicSet = true;
        // MAP_DATA is deleted below rather than written, so the next LoadSetting takes the
        // first-run branch and seeds maps 1 to 30.
        s_strMapData = string.Empty;
        s_iChallengeGateID = 1;
        s_strOpenMapTime = string.Empty;
        s_bDeleteAD = false;
        s_bDoubleGold = false;
        // This matches the "hero,type" default that LoadSetting uses when the key is absent.
        s_strHeroSelect = "1,0";
        // The power timer resets to 0 here, while first-run loading uses 1800.
        s_fCountDown = 0;
        s_iFarthestDistance = 0;
        s_iMagnetNumber = 0;
		s_iGameGetGold = 0;
		s_iGameGetShield = 0;
		s_iGameGetGreenMushroom = 0;
        s_iMaxScore = 0;
        s_bNewGuide = true;
        s_bUINewGuide = true;
        s_iUnlockHero = 0;
        s_iRandomGold = 0;
        s_iDeathTimes = 0;
        // This sets the level to 0, while first-run loading uses 1.
        s_iRoleLevel = 0;
        s_iRoleExp = 0;
        s_bBuyNewPlayerGift = false;
        
        // An empty LOADING_TIME still counts as present, so the next load parses nothing and
        // leaves s_arrLoadingTime unchanged.
        PlayerPrefs.SetString(LOADING_TIME,s_strLoadingTime);
        PlayerPrefs.SetString(UNDERLINE_TIME,s_strUnderLineTime);
        PlayerPrefs.SetInt(LOGIN_DAYS,s_iLoginDays);
        PlayerPrefs.SetInt(VOICE_SET,s_bVoiceSet==true?1:0);
        PlayerPrefs.SetInt(MUSIC_SET,s_bMusicSet==true?1:0);
        PlayerPrefs.SetInt(GOLD_NUMBER,s_iGoldNumber);
        PlayerPrefs.SetInt(POWER_NUMBER,s_iPowerNumber);
        PlayerPrefs.SetInt(DIAMOND_NUMBER,s_iDiamondNumber);
        PlayerPrefs.DeleteKey(MAP_DATA);
        PlayerPrefs.SetInt(CHALLENGE_GATE_ID,s_iChallengeGateID);
        PlayerPrefs.SetString(OPEN_MAP_TIME, s_strOpenMapTime);
        // Deleting the hero key makes the next LoadSetting rebuild the fifteen default hero
        // entries.
        PlayerPrefs.DeleteKey(HERO_PROPERTY);
        PlayerPrefs.SetInt(DELETE_AD, s_bDeleteAD == true ? 1 : 0);
        PlayerPrefs.SetInt(DOUBLE_GOLD, s_bDoubleGold == true ? 1 : 0);
        PlayerPrefs.SetString(HERO_SELECT, s_strHeroSelect);
        PlayerPrefs.SetFloat(COUNT_DOWN, s_fCountDown);
        PlayerPrefs.SetInt(FARTHEST_DISTANCE, s_iFarthestDistance);
        PlayerPrefs.SetInt(MAGNET_NUMBER, s_iMagnetNumber);
		PlayerPrefs.SetInt(GAME_GET_GOLD, s_iGameGetGold);
		PlayerPrefs.SetInt(GAME_GET_SHIELD, s_iGameGetShield);
		PlayerPrefs.SetInt(GAME_GET_GREENMUSHROOM, s_iGameGetGreenMushroom);
        PlayerPrefs.SetInt(NEW_GUIDE, s_bNewGuide == true ? 1 : 0);
        PlayerPrefs.SetInt(NEW_UIGUIDE, s_bUINewGuide == true ? 1 : 0);
        PlayerPrefs.SetInt(MAX_SCORE, s_iMaxScore);

        PlayerPrefs.DeleteKey(HERO_PROPERTY);
        // With these keys deleted, the next load reseeds achievements 1 to 27 and properties 10001
        // to 10004.
        PlayerPrefs.DeleteKey(ACHIEVE_GAIN);
        PlayerPrefs.DeleteKey(PROPERTY_INFO);
        PlayerPrefs.SetInt(UNLOCK_HERO,s_iUnlockHero);
        PlayerPrefs.SetInt(RANDOM_GOLD, s_iRandomGold);
        PlayerPrefs.SetInt(DEATH_TIMES, s_iDeathTimes);
        PlayerPrefs.SetInt(ROLE_LEVEL, s_iRoleLevel);
        PlayerPrefs.SetInt(ROLE_EXP, s_iRoleExp);
        // USER_ID is deleted rather than written, so the next load yields an empty ID.
        PlayerPrefs.DeleteKey(USER_ID);
        PlayerPrefs.SetInt(New_PLAYER_GIFT,s_bBuyNewPlayerGift==true?1:0);

        // Keys that are neither written nor deleted above, such as USER_NAME, FIRST_LOGIN,
        // USER_EMAIL and TASK, keep their saved values. The in-memory dictionaries are not cleared
        // here.
        PlayerPrefs.Save();
    }
    public static void SaveNewPlayerGift()
    {
        // The flag is saved as 1 or 0, matching the form LoadSetting reads back.
        PlayerPrefs.SetInt(New_PLAYER_GIFT, s_bBuyNewPlayerGift == true ? 1 : 0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Deletes every PlayerPrefs key, including keys this class does not own. The in-memory statics
    /// are left as they are.
    /// </summary>
    public static void ClearDatas()
    {
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// 保存用户昵称
    /// </summary>
    public static void SaveUserName()
    {
        // Only the name is written. The placeholder from LoadSetting is stored only if it is still
        // the current value when this runs.
        PlayerPrefs.SetString(USER_NAME,s_strUserName);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存等级和经验
    /// </summary>
    public static void SaveRoleLevelAndExp()
    {
        // Level and experience are written together, so a load never sees one updated without the
        // other.
        PlayerPrefs.SetInt(ROLE_LEVEL,s_iRoleLevel);
        PlayerPrefs.SetInt(ROLE_EXP,s_iRoleExp);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存登陆时间
    /// </summary>
    public static void SaveLoadingTime()
    {
        // Unlike SaveUnderLineTime, this also refreshes s_arrLoadingTime, so the array and the
        // string describe the same moment.
        string[] strTime=DateTime.Now.ToString("s").Split(new char[]{'-','T',':'});
        s_strLoadingTime = strTime[0] + "," + strTime[1] + ","
             + strTime[2] + "," + strTime[3] + ","
             + strTime[4] + "," + strTime[5]+",";
        int i = 0;
        foreach(string v in strTime)
        {
            int.TryParse(v,out s_arrLoadingTime[i]);
            i++;
        }
        PlayerPrefs.SetString(LOADING_TIME,s_strLoadingTime);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存断线时间
    /// </summary>
    public static void SaveUnderLineTime()
    {
        // Only the string and key are updated, not s_arrUnderLineTime. OnLeftMap fills the array
        // before calling this, and GetUnderLineTime reloads the array from the key.
        string[] strTime = DateTime.Now.ToString("s").Split(new char[] { '-', 'T', ':' });
        s_strUnderLineTime = strTime[0] + "," + strTime[1] + ","
             + strTime[2] + "," + strTime[3] + ","
             + strTime[4] + "," + strTime[5] + ",";
        PlayerPrefs.SetString(UNDERLINE_TIME, s_strUnderLineTime);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 获取断线时间
    /// </summary>
    public static void GetUnderLineTime()
    {
        // When the key is absent, nothing changes. Otherwise the array is refilled, skipping the
        // trailing empty piece as LoadSetting does.
        if (PlayerPrefs.HasKey(UNDERLINE_TIME))
        {
            s_strUnderLineTime = PlayerPrefs.GetString(UNDERLINE_TIME);
            string[] strTime = s_strUnderLineTime.Split(',');
            int i = 0;
            foreach (string v in strTime)
            {
                if (v != string.Empty)
                {
                    int.TryParse(v, out s_arrUnderLineTime[i]);
                    i++;
                }
            }
        }
    }
    /// <summary>
    /// 保存连续签到天数
    /// </summary>
    public static void SaveLoginDays()
    {
        // Writes whatever count is in memory. This method changes no value itself.
        PlayerPrefs.SetInt(LOGIN_DAYS,s_iLoginDays);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存设置选项
    /// </summary>
    public static void SaveMusicAndVoice()
    {
        // Both flags are written as 1 or 0 in one flush.
        PlayerPrefs.SetInt(VOICE_SET,s_bVoiceSet==true?1:0);
        PlayerPrefs.SetInt(MUSIC_SET,s_bMusicSet==true?1:0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存金币数量
    /// </summary>
    public static void SaveGoldNumber()
    {
        PlayerPrefs.SetInt(GOLD_NUMBER,s_iGoldNumber);
        PlayerPrefs.Save();
    }
    public static void SaveRandomGoldNumber()
    {
        // These one-key savers write the current field and flush. AddAchieveTaskInfo calls several
        // of them right after each increment.
        PlayerPrefs.SetInt(RANDOM_GOLD, s_iRandomGold);
        PlayerPrefs.Save();
    }
    public static void SaveDeathTimes()
    {
        PlayerPrefs.SetInt(DEATH_TIMES, s_iDeathTimes);
        PlayerPrefs.Save();
    }
    public static void SaveMagnetNumber()
    {
        PlayerPrefs.SetInt(MAGNET_NUMBER, s_iMagnetNumber);
        PlayerPrefs.Save();
    }
	public static void SaveGameGetGold()
	{
		PlayerPrefs.SetInt(GAME_GET_GOLD, s_iGameGetGold);
		PlayerPrefs.Save();
	}
	public static void SaveGameGetShield()
	{
		PlayerPrefs.SetInt(GAME_GET_SHIELD, s_iGameGetShield);
		PlayerPrefs.Save();
	}
	public static void SaveGameGetGreenMushroom()
	{
		PlayerPrefs.SetInt(GAME_GET_GREENMUSHROOM, s_iGameGetGreenMushroom);
		PlayerPrefs.Save();
	}
    public static void SaveUnlockHero()
    {
        // Written as a plain int. LoadSetting reads it back with 0 as the default.
        PlayerPrefs.SetInt(UNLOCK_HERO,s_iUnlockHero);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存钻石数量
    /// </summary>
    public static void SaveDiamondNumber()
    {
        PlayerPrefs.SetInt(DIAMOND_NUMBER,s_iDiamondNumber);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存体力数量，倒计时
    /// </summary>
    public static void SavePowerNumber()
    {
        // Count and countdown are written together, so the next CalculatePower starts from a
        // matching pair.
        PlayerPrefs.SetInt(POWER_NUMBER,s_iPowerNumber);
        PlayerPrefs.SetFloat(COUNT_DOWN,s_fCountDown);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存地图信息
    /// </summary>
    public static void SaveMapDatas()
    {
        // The pairs are rebuilt in the dictionary's key enumeration order. For example, {1:3, 2:0}
        // becomes "1,3,2,0,", which UpdateDic reads back.
        s_strMapData = string.Empty;
        foreach(int mapID in s_dicMapData.Keys)
        {
            s_strMapData += mapID.ToString() + "," + s_dicMapData[mapID].ToString() + ",";
        }
        PlayerPrefs.SetString(MAP_DATA, s_strMapData);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 计算玩家返回游戏时间和开启地图时间之差（单位：秒）
    /// </summary>
    /// <returns>>12小时，则返回int.MaxValue 小于12小时，则返回地图开启剩余时间 小于0代表数据有问题</returns>
    private static int CalculateLeftMapTime()
    {
        // A year slot of 0 means no open time was loaded or saved.
        if (s_arrOpenMapTime[0] == 0)
        {
            return 0;
        }
        // Any later year returns MaxValue, whatever the months and days.
        if (DateTime.Now.Year > s_arrOpenMapTime[0])
        {
            return int.MaxValue;
        }
        else if (DateTime.Now.Year == s_arrOpenMapTime[0])
        {
            if (DateTime.Now.Month > s_arrOpenMapTime[1])
            {
                return int.MaxValue;
            }
            else if (DateTime.Now.Month == s_arrOpenMapTime[1])
            {
                // The next calendar day is handled separately. A later day returns MaxValue.
                if (DateTime.Now.Day > s_arrOpenMapTime[2] + 1)
                {
                    return int.MaxValue;
                }
                else if (DateTime.Now.Day == s_arrOpenMapTime[2] + 1)
                {
                    // On the next day, the window closes once the current hour passes the open
                    // hour minus 12.
                    if (DateTime.Now.Hour > s_arrOpenMapTime[3] - 12)
                    {
                        // An open hour below 12 makes the threshold negative, so every next-day
                        // hour lands here. For an open hour of 20, the threshold is 8, so hours 9
                        // and later land here.
                        return int.MaxValue;
                    }
                    else
                    {
                        // Adding 24 hours makes the seconds since opening come out positive across
                        // midnight. For example, opening at 20:00:00 and now 01:00:00 gives
                        // 25*3600 - 20*3600 = 18000.
                        return (DateTime.Now.Hour + 24) * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second
                        - s_arrOpenMapTime[3] * 3600 - s_arrOpenMapTime[4] * 60 - s_arrOpenMapTime[5];
                    }
                }
                else if (DateTime.Now.Day == s_arrOpenMapTime[2])
                {
                    // Seconds since opening on the same day. For example, opening at 10:00:00 with
                    // now at 10:05:30 gives 330, and a clock earlier than the stamp gives a
                    // negative value, which becomes MinValue.
                    int intTime = DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second
                       - s_arrOpenMapTime[3] * 3600 - s_arrOpenMapTime[4] * 60 - s_arrOpenMapTime[5];
                    if (intTime >= 0)
                        return intTime;
                    else
                        return int.MinValue;
                }
                else
                {
                    // An earlier day in the same month means the clock is behind the stamp, and
                    // MinValue signals that.
                    return int.MinValue;
                }
            }
            else
            {
                return int.MinValue;
            }
        }
        else
        {
            return int.MinValue;
        }
    }
    /// <summary>
    /// 更新地图字典
    /// </summary>
    private static void UpdateDic()
    {
        // A new dictionary replaces the old one, so entries added before loading are dropped.
        s_dicMapData =new Dictionary<int,int>();
        // Pairs are read two pieces at a time, and the trailing empty piece is skipped by the
        // empty check.
        string[] strData = s_strMapData.Split(',');
        for (int i = 0; i < strData.Length; i += 2)
        {
            if (strData[i] != string.Empty)
            {
                int iMapID;
                int.TryParse(strData[i], out iMapID);
                int iStars;
                int.TryParse(strData[i + 1], out iStars);
                // Add throws if the saved string repeats a map id.
                s_dicMapData.Add(iMapID, iStars);
            }
        }
        
    }
    /// <summary>
    /// 离开地图的时候保存断线时间
    /// </summary>
    public static void OnLeftMap()
    {
        // The array is filled here because SaveUnderLineTime writes only the string and key.
        string[] strTime = DateTime.Now.ToString("s").Split(new char[] { '-', 'T', ':' });
        s_strUnderLineTime = strTime[0] + "," + strTime[1] + ","
             + strTime[2] + "," + strTime[3] + ","
             + strTime[4] + "," + strTime[5] + ",";
        //断线时间
        int i = 0;
        foreach (string v in strTime)
        {
            int.TryParse(v, out s_arrUnderLineTime[i]);
            i++;
        }
        
        SaveUnderLineTime();
    }
    /// <summary>
    /// 保存挑战的关卡
    /// </summary>
    public static void SaveChallengeGateID()
    {
        PlayerPrefs.SetInt(CHALLENGE_GATE_ID, s_iChallengeGateID);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存开启地图时间
    /// </summary>
    public static void SaveOpenMapTime()
    {
        // The open time is stamped from the current clock in the same six-part form as the other
        // stamps.
        string[] strTime = DateTime.Now.ToString("s").Split(new char[] { '-', 'T', ':' });
        s_strOpenMapTime = strTime[0] + "," + strTime[1] + ","
             + strTime[2] + "," + strTime[3] + ","
             + strTime[4] + "," + strTime[5] + ",";
        //开启地图时间
        int i = 0;
        // The six parts from the "s" split are never empty, so all six slots are filled.
        foreach (string v in strTime)
        {
            if (v != string.Empty)
            {
                int.TryParse(v, out s_arrOpenMapTime[i]);
                i++;
            }
        }
        PlayerPrefs.SetString(OPEN_MAP_TIME, s_strOpenMapTime);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 存储英雄等级和水晶属性
    /// </summary>
    public static void SaveHeroProperty()
    {
        s_strHeroProperty = string.Empty;
        // Each key becomes eight fields in the order LoadSetting reads them. For example, hero 1,
        // type 0, unlocked, with 5 collected and all levels 0, gives "1,0,0,0,0,0,1,5,".
        foreach (int[] roleIndex in s_dicHeroProperty.Keys)
        {
            s_strHeroProperty += roleIndex[0].ToString() + "," + roleIndex[1].ToString() + ","+
                s_dicHeroProperty[roleIndex].Shieldlevel.ToString() + "," + 
                s_dicHeroProperty[roleIndex].MagnetLevel.ToString() + "," + 
                s_dicHeroProperty[roleIndex].SprintLevel.ToString() + "," +
                 s_dicHeroProperty[roleIndex].ScoreLevel.ToString() + ","+
                 (s_dicHeroProperty[roleIndex].Unlock==true?"1":"0")+","+
                 s_dicHeroProperty[roleIndex].CollectNum.ToString() + ",";
        }
        PlayerPrefs.SetString(HERO_PROPERTY, s_strHeroProperty);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 通过英雄下标和类型获取英雄属性
    /// </summary>
    /// <param name="roleIndex">0面板 1装备 2宠物</param>
    /// <returns></returns>
    public static HeroProperty GetHeroProperty(int[] roleIndex)
    {
        foreach (int[] index in s_dicHeroProperty.Keys)
        {
            // The entry is matched on its two values rather than on array identity, so any
            // two-element array with the same hero and type finds it. Every stored key has length
            // 2, so a shorter roleIndex fails the length check before it is indexed.
            if (index.Length == roleIndex.Length && index[0] == roleIndex[0] && index[1] == roleIndex[1])
            {
                return s_dicHeroProperty[index];
            }
        }
        // With no match, a new default HeroProperty is returned. It is not added to
        // s_dicHeroProperty, so changes to it are not saved.
        return new HeroProperty();
    }
    /// <summary>
    /// 计算体力
    /// </summary>
    public static void CalculatePower()
    {
        // Stamina at or above the cap stops the timer.
        if (s_iPowerNumber >= s_iPowerMax)
        {
            s_fCountDown = 0;
            return;
        }
        // More than one calendar day after the offline stamp fills stamina at once: the day before
        // now is in a later year or month, or now is two or more days later in the same month.
        if (DateTime.Now.AddDays(-1).Year > s_arrUnderLineTime[0])
        {
            // Comparing against the day before now lets a late-December stamp fall through. If now
            // is January 1 and the stamp is December 31 of the previous year, none of these checks
            // match, and the elapsed time is computed below.
            s_fCountDown = 0;
            s_iPowerNumber = s_iPowerMax;
            return;
        }
        else if (DateTime.Now.AddDays(-1).Month > s_arrUnderLineTime[1])
        {
            s_fCountDown = 0;
            s_iPowerNumber = s_iPowerMax;
            return;
        }
        else if (DateTime.Now.Day > s_arrUnderLineTime[2] + 1)
        {
            // A zero stamp never reaches new DateTime below, because the year check above already
            // catches it.
            s_fCountDown = 0;
            s_iPowerNumber = s_iPowerMax;
            return;
        }
        else
        {
            // Elapsed seconds, also over a month's end. For example, offline at day 5 at 23:00:00
            // and now day 6 at 00:30:00 gives (1*24 + 0 - 23)*3600 + 30*60 = 5400.
            int iOfflineSeconds = ((DateTime.Now.Date - new DateTime(s_arrUnderLineTime[0], s_arrUnderLineTime[1], s_arrUnderLineTime[2])).Days * 24
                + DateTime.Now.Hour - s_arrUnderLineTime[3]) * 3600
                + (DateTime.Now.Minute - s_arrUnderLineTime[4]) * 60
                + DateTime.Now.Second - s_arrUnderLineTime[5];
            // This is the number of seconds still needed to reach the cap. For example, max 10,
            // power 7 and countdown 600 gives 2*1800 + 600 = 4200. Reaching it fills stamina
            // completely.
            if (iOfflineSeconds > (s_iPowerMax - s_iPowerNumber - 1) * 1800 + (int)s_fCountDown)
            {
                s_fCountDown = 0;
                s_iPowerNumber = s_iPowerMax;
            }
            else
            {
                // The first point comes when the old countdown has run out, then one per 1800 s; what is
                // left of the current 1800 s becomes the new countdown.
                int iGain = iOfflineSeconds >= (int)s_fCountDown ? 1 + (iOfflineSeconds - (int)s_fCountDown) / 1800 : 0;
                // Example: max 10, power 7, countdown 600 and offline 2500 gives iGain = 1 +
                // 1900/1800 = 2, a countdown of 600 - 2500 + 3600 = 1700, and power 9. With
                // offline 200, iGain is 0 and the countdown drops to 400. A negative offline time,
                // from a clock behind the stamp, gives 0 gain and a longer countdown.
                s_fCountDown = (int)s_fCountDown - iOfflineSeconds + iGain * 1800;
                s_iPowerNumber += iGain;
                
            }
        }
    }
    /// <summary>
    /// 保存去广告开关
    /// </summary>
    public static void SaveDeleteAD()
    {
        // Saved as 1 or 0, matching the form LoadSetting reads.
        PlayerPrefs.SetInt(DELETE_AD, s_bDeleteAD == true ? 1 : 0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存金币开关
    /// </summary>
    public static void SaveDoubleGold()
    {
        PlayerPrefs.SetInt(DOUBLE_GOLD, s_bDoubleGold == true ? 1 : 0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存英雄选中信息
    /// </summary>
    public static void SaveHeroSelect()
    {
        s_strHeroSelect = string.Empty;
        // Only the first two slots are saved, in the "hero,type" form the loader reads.
        s_strHeroSelect = s_arrHeroSelect[0].ToString() + "," + s_arrHeroSelect[1].ToString();
        // A later load splits this on the comma into s_arrHeroSelect.
        PlayerPrefs.SetString(HERO_SELECT,s_strHeroSelect);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存历史最远距离
    /// </summary>
    public static void SaveFarthestDistance()
    {
        // Writes the stored record as it stands. Checking that it is a new best is left to the
        // caller.
        PlayerPrefs.SetInt(FARTHEST_DISTANCE, s_iFarthestDistance);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存最高分
    /// </summary>
    public static void SaveMaxScore()
    {
        PlayerPrefs.SetInt(MAX_SCORE, s_iMaxScore);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存成就信息
    /// </summary>
    public static void SaveAchieveGain()
    {
        // Rebuilds "type,count," pairs from the dictionary, replacing the first-run string that
        // was built in LoadSetting.
        s_strAchieveGain = string.Empty;
        foreach (int type in s_dicAchieveGain.Keys)
        {
            s_strAchieveGain += type.ToString() + "," + s_dicAchieveGain[type].ToString() + ",";
        }
        PlayerPrefs.SetString(ACHIEVE_GAIN, s_strAchieveGain);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存用户唯一标识
    /// </summary>
    public static void SaveUserID()
    {
        // Writes the ID as it is in memory. An empty ID from LoadSetting is saved as empty.
        PlayerPrefs.SetString(USER_ID, s_strUserID);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存邮箱
    /// </summary>
    public static void SaveEmail()
    {
        PlayerPrefs.SetString(USER_EMAIL, s_strEmail);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存任务信息
    /// </summary>
    public static void SaveTask()
    {
        // Rebuilds "taskId,typeId," pairs in key order, the form LoadSetting reads back into
        // s_dicTask.
        s_strTask = string.Empty;
        foreach (int i in s_dicTask.Keys)
        {
            s_strTask += i.ToString() + "," + s_dicTask[i].ToString() + ",";
        }
        PlayerPrefs.SetString(TASK, s_strTask);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 获取任务信息
    /// </summary>
    public static void GetTaskDic()
    {
        // The dictionary is cleared first, so each call replaces the current three tasks.
        s_dicTask.Clear();
        List<int> nTaskIDList = new List<int>();
        for (int i = 1; i <= 9; i++)
        {
            nTaskIDList.Add(i);
        }
        int id;
        int type;
        for (int j = 0; j < 3; j++)
        {
            // Random.Range with ints excludes the upper bound, so this picks from 1 to 9-j, which
            // is the current list length of 9, 8 or 7. iPick-1 therefore covers every remaining
            // index. For example, a first pick of 4 takes id 4 and leaves 1, 2, 3, 5, 6, 7, 8, 9.
            int iPick = UnityEngine.Random.Range(1, 10 - j);
            id = nTaskIDList[iPick - 1];
            nTaskIDList.Remove(id);
            // The upper bound is excluded, so the type is 1, 2 or 3.
            type = UnityEngine.Random.Range(1, 4);
            s_dicTask.Add(id, type);
            Debug.Log("TaskID = " + id + ",TypeID = " + type);
        }
    }

    /// <summary>
    /// 保存任务进度
    /// </summary>
    public static void SaveTaskGold()
    {
        // Each task saver below writes one counter and flushes. ClearTaskDatas writes all of them
        // at once.
        PlayerPrefs.SetInt(TASK_GOLD, s_iTaskGold);
        PlayerPrefs.Save();
    }
    public static void SaveTaskDistance()
    {
        PlayerPrefs.SetInt(TASK_DISTANCE, s_iTaskDistance);

        PlayerPrefs.Save();
    }
    public static void SaveTaskScore()
    {
        PlayerPrefs.SetInt(TASK_SCORE, s_iTaskScore);
        PlayerPrefs.Save();
    }
    public static void SaveTaskMagnet()
    {
        PlayerPrefs.SetInt(TASK_MAGNET, s_iTaskMagnet);
        PlayerPrefs.Save();
    }
    public static void SaveTaskRunTimes()
    {
        PlayerPrefs.SetInt(TASK_RUN_TIMES, s_iTaskRunTims);
        PlayerPrefs.Save();
    }
    public static void SaveTaskBOSS()
    {
        PlayerPrefs.SetInt(TASK_BOSS,s_iTaskBOSS);
        PlayerPrefs.Save();
    }

    public static void SaveTaskStar()
    {
        PlayerPrefs.SetInt(TASK_STAR, s_iTaskStar);
        PlayerPrefs.Save();
    }
    public static void SaveTaskRelive()
    {
        PlayerPrefs.SetInt(TASK_RELIVE, s_iTaskRelive);
        PlayerPrefs.Save();
    }
    public static void SaveTaskShield()
    {
        PlayerPrefs.SetInt(TASK_SHIELD, s_iTaskShield);
        PlayerPrefs.Save();
    }
    public static void SaveTaskJump()
    {
        PlayerPrefs.SetInt(TASK_JUMP, s_iTaskJump);
        PlayerPrefs.Save();
    }
    public static void SaveTaskDash()
    {
        PlayerPrefs.SetInt(TASK_DASH,s_iTaskDash);
        PlayerPrefs.Save();
    }
    public static void SaveTaskSquat()
    {
        PlayerPrefs.SetInt(TASK_SQUAT, s_iTaskSquat);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 清除任务数据
    /// </summary>
    public static void ClearTaskDatas()
    {
        // Only the counters and the reward flag are reset. The TASK key and s_dicTask are left
        // alone, so the three chosen tasks stay.
        s_iTaskDistance = 0;
        s_iTaskGold = 0;
        s_iTaskScore = 0;
        s_iTaskMagnet = 0;
        s_iTaskStar = 0;
        s_iTaskRelive = 0;
        s_bGainTaskReward = false;
        s_iTaskBOSS = 0;
        s_iTaskRunTims = 0;
        s_iTaskJump = 0;
        s_iTaskSquat = 0;
        s_iTaskDash = 0;
        s_iTaskShield = 0;
        PlayerPrefs.SetInt(TASK_SHIELD, s_iTaskShield);
        PlayerPrefs.SetInt(TASK_DASH, s_iTaskDash);
        PlayerPrefs.SetInt(TASK_SQUAT, s_iTaskSquat);
        PlayerPrefs.SetInt(TASK_JUMP, s_iTaskJump);
        PlayerPrefs.SetInt(TASK_RUN_TIMES, s_iTaskRunTims);
        PlayerPrefs.SetInt(TASK_BOSS,s_iTaskBOSS);
        PlayerPrefs.SetInt(TASK_DISTANCE, s_iTaskDistance);
        PlayerPrefs.SetInt(TASK_GOLD, s_iTaskGold);
        PlayerPrefs.SetInt(TASK_SCORE, s_iTaskScore);
        PlayerPrefs.SetInt(TASK_MAGNET, s_iTaskMagnet);
        PlayerPrefs.SetInt(TASK_STAR, s_iTaskStar);
        PlayerPrefs.SetInt(TASK_RELIVE, s_iTaskRelive);
        // The reward flag is saved as 1 or 0, the same as SaveGainTaskReward does.
        PlayerPrefs.SetInt(GAIN_TASK_REWARD, s_bGainTaskReward ? 1 : 0);
        
        PlayerPrefs.Save();
    }
    public static void SaveGainTaskReward()
    {
        // The reward and guide flags are each stored as 1 or 0 under their own key.
        PlayerPrefs.SetInt(GAIN_TASK_REWARD, s_bGainTaskReward ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static void SaveNewGuide()
    {
        PlayerPrefs.SetInt(NEW_GUIDE, s_bNewGuide ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static void SaveNewUIGuide()
    {
        PlayerPrefs.SetInt(NEW_UIGUIDE, s_bUINewGuide ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static void SavePropertyInfo()
    {
        // Rebuilds "id,count," pairs from the dictionary, the form LoadSetting reads back and
        // checks for duplicate ids.
        s_strPropertyInfo = string.Empty;
        foreach (int id in s_dicPropertyInfo.Keys)
        {
            s_strPropertyInfo += id.ToString() + "," + s_dicPropertyInfo[id].ToString() + ",";
        }
        PlayerPrefs.SetString(PROPERTY_INFO,s_strPropertyInfo);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="Money"></param>
    public static void CallPay(string Money)
    {
        // The amount string is kept in s_strPayType before the Java call, so it is set even when
        // the call fails.
        s_strPayType = Money;
        try
        {
            // The using blocks release the Java references once the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Calls the Java method named "Pay" on the current activity, passing the
                    // amount string as its only argument.
                    jo.Call("Pay", new object[]{Money});
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Pay Error :" + e.Message);
            // On any exception the error is logged and MainApp.s_bPay is set to false.
            MainApp.s_bPay = false;
        }
    }
}
