/*
 * Runs the player's side of a run. It updates the coin, score and distance HUD from
 * ReceiveScoreAndDis and applies timed pickups: sprint, run-faster, growing, magnet and
 * invisibility. It also steps the new-player guide and scripts the boss encounter, from warning
 * banners through item throwing to a kill or a departure. Every duration is a Timer kept in
 * timerList, and LateUpdate advances them all unless gamePause is set; tick handlers usually
 * remove their own timer and null its field. A pickup that is not already running cancels some
 * other pickups' timers and effects, then broadcasts a four-entry bool array through
 * UpdatePlayerStateInfo and passes its last entry to every UnStaticObstacleControll. The boss
 * sequence is a chain in which each step's iTween oncomplete, Invoke or Timer tick starts the
 * next, and Start must run first because it resolves the labels, enemy, map and UI objects the
 * rest relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects scene objects named "UI Root", "MapContian", "SoundManager", "Enemy" and "guike", plus a
/// "PlayerRotation/PlayerMesh" child hierarchy under this object. Many methods here are private but
/// are reached by SendMessage or Invoke by name, so renaming one silently stops it being called.
/// </summary>
public class CACTORManager : MonoBehaviour
{
	/// <summary>
	/// 光效用于坐标位置
	/// </summary>
	private ParticleSystem psLight;
	/// <summary>
	/// 用于加速计时显示
	/// </summary>
	public Timer sprintTim;
    /// <summary>
    /// 冲刺速度的拖尾图片
    /// </summary>
	private GameObject m_Sprint;
    /// <summary>
    /// 缓存计时器
    /// </summary>
	private List<Timer> timerList = new List<Timer>();
	/// <summary>
	/// 是否是冲刺状态。在道具使用的提示框状态有用到。
	/// </summary>
	[HideInInspector]
	public bool isSprint;
	/// <summary>
	/// 冲刺时间长度
	/// </summary>
	private float m_SprintTime = 10f;

	/// <summary>
	/// 用于刷新积分显示
	/// </summary>
	private UILabel scoreLab;
	/// <summary>
	/// 用于刷新距离显示。
	/// </summary>
	private UILabel disLab;
	/// <summary>
	/// 最高积分显示。
	/// </summary>
	private UILabel maxScoreLab;
	/// <summary>
	/// 距离提示
	/// </summary>
	private GUIDisInfo m_cGUIDisInfo;
	/// <summary>
	/// 金币数量
	/// </summary>
	[HideInInspector]
	public int coinNumber;
	/// <summary>
	/// 特殊金币数量。
	/// </summary>
	[HideInInspector]
	public int specialCoinCount;
	/// <summary>
	/// 距离
	/// </summary>
	[HideInInspector]
	public int disNumber;
	/// <summary>
	/// 碰撞体数量
	/// </summary>
	[HideInInspector]
	public int m_BiggerCollison = 0;

	/// <summary>
	/// 变胖计时
	/// </summary>
	private Timer biggerTim;
	/// <summary>
	/// 变胖的时间长度
	/// </summary>
	private float m_BiggerTime;
	/// <summary>
	/// 变胖的模型
	/// </summary>
	private GameObject m_Bigger;
	/// <summary>
	/// 开始时玩家模型。
	/// </summary>
	private GameObject m_PlayerObj;
	/// <summary>
	/// UI中心锚点对象。
	/// </summary>
	private GameObject centerObj;


	/// <summary>
	/// 吸金属时间
	/// </summary>
	public Timer ciTieTimer;
	/// <summary>
	/// 吸金属时间
	/// </summary>
	public float m_CiTieTime;
	/// <summary>
	/// 吸金属时间Obj
	/// </summary>
	private GameObject m_CiTieTimeObj;

	/// <summary>
	/// 键位的CD时长。
	/// </summary>
	public Timer skillCDTimer;

	/// <summary>
	/// 加速计时
	/// </summary>
	private Timer runFasterTim;
	/// <summary>
	/// 加速提升的速度
	/// </summary>
	private float m_runFasterTime;
	/// <summary>
	/// 加速偏独图片
	/// </summary>
	private GameObject m_RunFaster;
	/// <summary>
	/// 隐身计时
	/// </summary>
	private Timer invincibleTim;
	/// <summary>
	/// 隐身时间
	/// </summary>
	private float m_invincibleTime;
	/// <summary>
	/// 隐身拖尾图片
	/// </summary>
	private GameObject m_invincible;
	/// <summary>
	/// 状态控制。
	/// </summary>
	[HideInInspector]
	public StateControll statControll;

	#region 积分坚果计时器
	/// <summary>
	/// BOSS爆炸离开后的时间,用于停止攻击道具。
	/// </summary>
	private Timer bossExitTim;
	/// <summary>
	/// 敌人Obj
	/// </summary>
	private GameObject eneymObj;
	/// <summary>
	/// BOSS出来后进行时间计时，和攻击道具做延时。
	/// </summary>
	private Timer bossAttackTim;
	/// <summary>
	/// BOSS所攻击的道具四种类型。
	/// </summary>
	private GameObject[] bossItems;
	/// <summary>
	/// BOSS攻击的次数
	/// </summary>
	private int bossDropItemTimes;
	/// <summary>
	/// 击杀BOSS获得的积分。
	/// </summary>
	[HideInInspector]
	public int killBossScore = 0;
	/// <summary>
	/// BOSS来啦~提示框。
	/// </summary>
	private Timer bossTipInfo;
	/// <summary>
	/// 每次跑步后，地图杂物状态刷新。
	/// </summary>
	private Timer mapIsReadyTim;
	/// <summary>
	/// BOSS模式的道具抛出列表。
	/// </summary>
	private List<GameObject> bossThrowItem = new List<GameObject>();
	#endregion
	/// <summary>
	/// 游戏是否暂停了。
	/// </summary>
	private bool gamePause;
	#region 新手引导
	/// <summary>
	/// 新手引导操作图片
	/// </summary>
	private NewPlayGrid playerGrid;
	/// <summary>
	/// gui场景。
	/// </summary>
	[HideInInspector]
	public MainApp2 mainApp;
	/// <summary>
	/// BOSS被玩家攻击的次数。
	/// </summary>
	private int attackBossTimes = 0;
	/// <summary>
	/// 用于控制新手引导阶段。
	/// </summary>
	private int newPlayerGridType = 1;
	/// <summary>
	/// 如果BOSS跑掉了则返回true。
	/// </summary>
	private bool bossHaveRunAway = false;

	/// <summary>
	/// 龙贵控制的柜子。
	/// </summary>
	private GameObject guiKe;
	#endregion
	#region 地图预设敌人
	/// <summary>
	/// 地图元素数据源。
	/// </summary>
	private MapPrefabsData mData;
	/// <summary>
	/// 新手时改变的六个坐标点。①②③④对应数组下标1,⑤不改变位置，0表示不显示东西。
	/// </summary>
	private Vector3[] newPlayerGridLocalPos;
	/// <summary>
	/// 是否是新手引导
	/// </summary>
	private bool m_IsNewplayer;
	/// <summary>
	/// 调用wrod方法和显示图片。
	/// </summary>
	private bool m_IsNewplayerR;
	#endregion
	#region 转弯动画效果
	/// <summary>
	/// 玩家的摄像机旋转。转弯用的。
	/// </summary>
	private Transform m_PlayerRotation;
	/// <summary>
	/// 转弯数组
	/// </summary>
	Vector3[] changeLineTrunRight = new Vector3[6];
	/// <summary>
	/// 转弯数组
	/// </summary>
	Vector3[] changeLineTrunLeft = new Vector3[6];
	/// <summary>
	/// 音乐
	/// </summary>
	public AudioSource rockDropMusic;
	#endregion 转弯动画效果
	/// <summary>
	/// 距离挑战的状态。
	/// </summary>
	private bool isDisChallengeModle = false;
	/// <summary>
	/// gui场景。
	/// </summary>
	[HideInInspector]
	public bool isRecordDis = true;

	#region 忍者拖尾和速度
	/// <summary>
	/// 忍者技能防守加成
	/// </summary>
	public float m_DeFenJiaCheng;
	/// <summary>
	/// 忍者技能加金币
	/// </summary>
	public float m_JinBiJiaCheng;
	#endregion 忍者拖尾和速度
	#region BOSS出来改变的东西ͣ
	/// <summary>
	/// 要干掉BOSS啦
	/// </summary>
	GameObject bossCom = null;
	/// <summary>
	/// 打败BOSS
	/// </summary>
	GameObject bossKillSuss = null;
	/// <summary>
	/// 声音管理对象。
	/// </summary>
	GameObject m_SoundManager = null;
	/// <summary>
	/// 杀死BOSS时老六会往上飞
	/// </summary>
	private bool firstBosItemAttack = false;

	/// <summary>
	/// 新手引导时的怪物对象。
	/// </summary>
	private GameObject newplayerGo;
	/// <summary>
	/// 特效坐标点。
	/// </summary>
	private Transform m_EffTrans;
	#endregion BOSS出来改变的东西ͣ
	/// <summary>
	/// 获得宝箱改变次数
	/// </summary>
	private int m_GiftItem;
	/// <summary>
	/// 地图容器对象。
	/// </summary>
	private GameObject mapContian;
	/// <summary>
	/// Awake runs before Start, so for a guide run the map is switched into guide setup before this
	/// component looks anything up.
	/// </summary>
	private void Awake()
	{
		if (GameSetting.s_bNewGuide)
		{
			// CancleTouch is scheduled by its string name 1.5 s after Awake, so renaming it breaks
			// the call without a compile error.
			Invoke("CancleTouch", 1.5f);

            // GameObject.Find returns null when no active object has this name, and the
            // SendMessage call would then throw; the option only covers a missing receiver method.
            GameObject.Find("MapContian").SendMessage("InitNewPlayer", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// 播放岩石下坠音效
	/// </summary>
	public void PlayRockDropMusic()
	{
		// Start replaces this field with a freshly added AudioSource, so any value assigned in the
		// Inspector is discarded before this can play.
		rockDropMusic.Play();
	}
	/// <summary>
	/// 设置键位的CD
	/// </summary>
	/// <param name="timeF"></param>
	/// <param name="skillType"></param>
	private void StartSkillCDTimer(float timeF, int skillType)
	{
		// Only one cooldown timer is tracked at a time: the previous one leaves timerList, which
		// stops it ticking, before a new one is made.
		if (skillCDTimer != null)
		{
			timerList.Remove(skillCDTimer);
			skillCDTimer = null;
		}
		// The cooldown is five seconds longer than the effect itself; a magnet lasting 8 s gives a
		// 13 s cooldown, and the UI animation is started with the same length so both end
		// together.
		skillCDTimer = new Timer(timeF + 5);
		mainApp.StartItweenUseItem(timeF + 5);
		skillCDTimer.tick += new Timer.EventHandler(StopSkillCDTimer);
		timerList.Add(skillCDTimer);
		skillCDTimer.Start();
	}
	/// <summary>
	/// 开启键位CD
	/// </summary>
	private void StartSkillCDTimer5F()
	{
		// Fixed 5 s cooldown, used when a collision uses up the invisibility shield in
		// BiggerCollison and InvinceCollisonTT.
		if (skillCDTimer != null)
		{
			timerList.Remove(skillCDTimer);
			skillCDTimer = null;
		}
		mainApp.StartItweenUseItem(5);
		skillCDTimer = new Timer(5);
		skillCDTimer.tick += new Timer.EventHandler(StopSkillCDTimer);
		timerList.Add(skillCDTimer);
		skillCDTimer.Start();
	}
	/// <summary>
	/// 使键位CD结束
	/// </summary>
	private void StopSkillCDTimer()
	{
		// Runs as the cooldown timer's tick and is also called directly by ReSetPlayerTimer to
		// unlock the item button at game over. The timer is not removed here, so it stays in
		// timerList until replaced or reset.
		mainApp.ReSetUseItemCollder();
	}
	#region 初始化玩家信息
	/// <summary>
	/// 资源添加
	/// </summary>
	void Start()
	{			
		// Registers the coin UI prefab under a shared key in the resource box for other components
		// to spawn from.
		ResourceManager.m_ResBox.AddRes(GAME_DEFINE.UI_GFX_COIN, (GameObject)Resources.Load("UI/UI_COIN"));        
		// Labels and StateControll are found here while Anchor_Center is still active, because
		// GameObject.Find and lookups of that kind skip inactive objects; the anchor is hidden a
		// few lines later.
		centerObj = GameObject.Find("UI Root/Anchor_Center").gameObject;
		scoreLab = centerObj.transform.FindChild("ScoreLab").gameObject.GetComponent<UILabel>();
		disLab = centerObj.transform.FindChild("MeterLab").gameObject.GetComponent<UILabel>();
		maxScoreLab = centerObj.transform.FindChild("HighScoreLab").gameObject.GetComponent<UILabel>();
		// DIS_INFO sits beside Anchor_Center under UI Root, hence the step up to the parent.
		m_cGUIDisInfo = centerObj.transform.parent.FindChild("DIS_INFO").GetComponent<GUIDisInfo>();
		statControll = centerObj.transform.FindChild("StateControll").gameObject.GetComponent<StateControll>();
		
		// FintPlayerLight runs one second later, after Start has finished. It depends on
		// newPlayerGridLocalPos, which InitNewPlayerObs fills at the end of Start for guide runs.
		Invoke("FintPlayerLight", 1);

		//第一设备是否存储静音选项开启游戏时是否进行音效设置。
		GameObject.Find("SoundManager").gameObject.SendMessage("UpdateSoundState",new bool[] { GameSetting.s_bVoiceSet, GameSetting.s_bMusicSet }, SendMessageOptions.DontRequireReceiver);

		eneymObj = GameObject.Find("Enemy").gameObject;
		guiKe = GameObject.Find("guike").gameObject;

		// Boss item prefabs are loaded once here and cloned later by InitBossItemDetal.
		InistateBossItem();

		// The HUD stays hidden until FintPlayerLight turns it back on.
		centerObj.SetActive(false);

		InitSkillTimeInfo();

		// mainApp is assigned only here and lazily in two handlers, so methods that use it
		// directly must not run before Start.
		mainApp = GameObject.Find("UI Root").GetComponent<MainApp2>();
		mData = GameObject.Find("MapContian").GetComponent<MapPrefabsData>();

		m_PlayerRotation = base.transform.Find("PlayerRotation").transform;

		// Local-space waypoints for the turn animation on PlayerRotation. The z offset goes 0, -4,
		// -8, -6, -2, 0, so the camera rig swings sideways and returns to where it started; the
		// left array mirrors it with positive z.
		changeLineTrunRight[0] = Vector3.zero;
		changeLineTrunRight[1] = new Vector3(0, 0, -4);
		changeLineTrunRight[2] = new Vector3(0, 0, -8);
		changeLineTrunRight[3] = new Vector3(0, 0, -6);
		changeLineTrunRight[4] = new Vector3(0, 0, -2);
		changeLineTrunRight[5] = Vector3.zero;

		changeLineTrunLeft[0] = Vector3.zero;
		changeLineTrunLeft[1] = new Vector3(0, 0, 4);
		changeLineTrunLeft[2] = new Vector3(0, 0, 8);
		changeLineTrunLeft[3] = new Vector3(0, 0, 6);
		changeLineTrunLeft[4] = new Vector3(0, 0, 2);
		changeLineTrunLeft[5] = Vector3.zero;

		// The drop sound is built in code on this object, with looping and play-on-awake both off,
		// so it plays only through PlayRockDropMusic.
		rockDropMusic = this.gameObject.AddComponent<AudioSource>();
		rockDropMusic.clip = Resources.Load("SOUND/SOUND_Drop") as AudioClip;
		rockDropMusic.loop = false;
		rockDropMusic.playOnAwake = false;


		// These task IDs form the distance challenges. While isDisChallengeModle is set,
		// ReceiveScoreAndDis sends distance to mainApp.UpdateChallengeData instead of the HUD
		// labels.
		if (GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE200 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE300 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE800 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE1000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE1200 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE2800 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE3000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE5000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE8000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE10000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE12000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE15000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE21000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE25000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE30000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE35000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE40000 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.MELEE50000)
		{
			isDisChallengeModle = true;
		}
		else
		{
			isDisChallengeModle = false;
		}


		//挑战任务隐藏积分和公里数
		if (GameSetting.s_TaskChallengeRecord.TaskID != (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NORMAL_GAME)
		{
			disLab.gameObject.SetActive(false);
			scoreLab.gameObject.SetActive(false);
			maxScoreLab.gameObject.SetActive(false);

			mData.InitChallengeTag();
		}
		else
		{
			maxScoreLab.text = GameSetting.s_iMaxScore.ToString();
		}

		// Guide objects are created last so that their marker positions exist before
		// FintPlayerLight reads them one second later.
		if (GameSetting.s_bNewGuide)
		{			
			InitNewPlayerObs();
		}
	}

	/// <summary>
	/// Spawns the guide object and records five marker positions, indexed by guide stage. Update
	/// later compares the player's local position with the selected marker to decide when the next
	/// guide step starts.
	/// </summary>
	private void InitNewPlayerObs()
	{
		newplayerGo = Instantiate(Resources.Load("OBJECT/NewPlayObj")) as GameObject;
		newplayerGo.transform.localPosition = new Vector3(0, -8, 0);
		newplayerGo.transform.localScale = Vector3.one;

		newPlayerGridLocalPos = new Vector3[5];
		newPlayerGridLocalPos[0] = newplayerGo.transform.FindChild("UpM").localPosition;
		newPlayerGridLocalPos[1] = newplayerGo.transform.FindChild("DownM").localPosition;
		newPlayerGridLocalPos[2] = newplayerGo.transform.FindChild("LeftM").localPosition;
		newPlayerGridLocalPos[3] = newplayerGo.transform.FindChild("RightM").localPosition;
		// Slot order is up, down, left, right and buff marker. GetSwipeControl uses the stage
		// number as the index, so the stage numbering must stay within this five-entry array.
		newPlayerGridLocalPos[4] = newplayerGo.transform.FindChild("Obstacle_BuffM").localPosition;
	}

	/// <summary>
	/// 初始化技能时间。
	/// </summary>
	private void InitSkillTimeInfo()
	{
		// The hero ID in s_arrHeroSelect[0] starts at 1 and is turned into a list index by
		// subtracting one; an ID of 0 would index -1 and throw.
		List<HeroTable> heroTable = Game.Base.Singleton<HeroTableManager>.GetInstance().GetHeroTableList();
		HeroTable hTable = heroTable[GameSetting.s_arrHeroSelect[0] - 1];

		HeroProperty hProperty = GameSetting.GetHeroProperty(new int[2] { GameSetting.s_arrHeroSelect[0], 0 });
		//从表里的10级遍历出来的数据。
		m_CiTieTime = hTable.SkillData[102][hProperty.MagnetLevel] * 1f;
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.MAGNET)
		{
			if (GameSetting.s_arrHeroSelect[1] == 0)
			{
				m_CiTieTime++;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_CiTieTime += 2;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_CiTieTime += 3;
			}
		}

		// Sprint length follows the same rule as the magnet: table value at SprintLevel, plus 1, 2
		// or 3 s for the sprint hero.
		m_SprintTime = hTable.SkillData[103][hProperty.SprintLevel] * 1f;
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.SPRINT)
		{
			if (GameSetting.s_arrHeroSelect[1] == 0)
			{
				m_SprintTime++;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_SprintTime += 2;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_SprintTime += 3;
			}
		}

		// For the invincible hero, selection 0 adds nothing; only 1 and 2 add one and two seconds.
		m_invincibleTime = hTable.SkillData[101][hProperty.Shieldlevel] * 1f;
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.INVINCIBLE)
		{
			if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_invincibleTime++;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_invincibleTime += 2;
			}
		}

        // The table value is a percentage, so 20 becomes 0.2. The thief's bonus is added on top:
        // 0.2 with selection 2 gives 0.35.
        m_DeFenJiaCheng = hTable.SkillData[104][hProperty.ScoreLevel] * 0.01f;
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.NINJA)//忍者增加金币加成。
		{
			if (GameSetting.s_arrHeroSelect[1] == 0)
			{
                // m_JinBiJiaCheng is set only for the ninja; for other heroes it keeps whatever
                // value it already had.
                m_JinBiJiaCheng = 0.05f;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_JinBiJiaCheng = 0.1f;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_JinBiJiaCheng = 0.15f;
			}
		}
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.THIEF)//魔术师增加积分倍数。
		{
			if (GameSetting.s_arrHeroSelect[1] == 0)
			{
				m_DeFenJiaCheng += 0.05f;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_DeFenJiaCheng += 0.1f;
			}
			else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_DeFenJiaCheng += 0.15f;
			}
		}

		// Growing lasts a fixed 5 s whatever the hero or level.
		m_BiggerTime = 5;
	}
	#endregion
	#region BOSS战斗模块ͣ
	/// <summary>
	/// 显示BOSS模块的道具。
	/// </summary>
	private void ShowBossModleItemS()
	{
		// Ends the boss phase on screen: destroys thrown items still in the scene and asks mainApp
		// to hide its boss UI.
		HidenBossThrowItemS();
		mainApp.HidenBoss();
	}
	/// <summary>
	/// 销毁BOSS抛出的道具。
	/// </summary>
	private void HidenBossThrowItemS()
	{
		// Entries can already be destroyed, for example after hitting something; Unity's
		// overloaded null check skips them. The list is then emptied so the next round starts
		// clean.
		for (int i = 0; i < bossThrowItem.Count; i++)
		{
			if (null != bossThrowItem[i])
			{
				Destroy(bossThrowItem[i]);
			}
		}
		bossThrowItem.Clear();
	}
	#endregion BOSS战斗模块ͣ
	#region 新手引导操作
	/// <summary>
	/// 取消新手引导更改。
	/// </summary>
	private void CancleTouch()
	{
		// Sent to every component on this object; receivers use false to undo the touch
		// restriction set up for the guide.
		this.gameObject.SendMessage("DisNewPlayerControll", false, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// 当前的新手引导阶段显示。
	/// </summary>
	private void ShowNewPlayerGrid()
	{
		// Pauses play and puts the guide panel under the centre anchor at stage 1. It is reached
		// only from Update, once, on arrival at the first marker.
		mainApp.NewPlayerGirdPauseGame();
		GameObject girdGo = Instantiate(Resources.Load("UI/NewPlayerGrid")) as GameObject;
		girdGo.transform.parent = centerObj.transform;
		girdGo.transform.localPosition = Vector3.zero;
		girdGo.transform.localScale = Vector3.one;
		newPlayerGridType = 1;	
		playerGrid = girdGo.GetComponent<NewPlayGrid>(); 
		playerGrid.ControlPlayGridType(newPlayerGridType);
		this.gameObject.SendMessage("GetStartNewGrid", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// 获得新手的滑动操作。
	/// </summary>
	/// <param name="newGridType"></param>
	private void GetSwipeControl(int newGridType)
	{	
		// Called with the stage number the player's swipe satisfied. A match resumes play, hides
		// the panel and arms Update to watch the marker for the current stage. At stage 1, a
		// stage-1 swipe targets marker 1, the down marker.
		if (newPlayerGridType == newGridType)
		{
			mainApp.NewPlayerGirdContinueGame();
			playerGrid.gameObject.SetActive(false);
			m_NewPlayerTarget = newPlayerGridLocalPos[newPlayerGridType];
			m_IsNewplayer = true;
		}
		else if (newGridType == (int)EPlayerState.UP	 //向上
			&& newPlayerGridType == (int)EPlayerState.USESKILL)//使用技能需要向上滑动才行。
		{
			mainApp.NewPlayerGirdContinueGame();
			playerGrid.gameObject.SetActive(false);
			newPlayerGridType = (int)EPlayerState.HIDEN;
			if (newPlayerGridType < newPlayerGridLocalPos.Length)
			{
				m_NewPlayerTarget = newPlayerGridLocalPos[newPlayerGridType];
				m_IsNewplayer = true;
			}
			else
			{
				m_IsNewplayer = false;
				Invoke("ShowNewPlayGridType", 1);
			}
		}
	}
	/// <summary>
	/// 显示新手的类型引导
	/// </summary>
	private void ShowNewPlayGridType()
	{
		// Reached from Update when the player nears a marker, or by Invoke. On the HIDEN stage it
		// tears the guide down; otherwise it pauses and shows the next stage's panel.
		if (newPlayerGridType == (int)EPlayerState.HIDEN)
		{
			this.gameObject.SendMessage("DisNewPlayerControll", true, SendMessageOptions.DontRequireReceiver);
			this.gameObject.SendMessage("ControllNewPlaySwip", false, SendMessageOptions.DontRequireReceiver);

			GameObject.Destroy(playerGrid.gameObject);
			playerGrid = null;
            mainApp.CanUsePauseBtn(true);
			// Monster collisions are switched back on two seconds after the guide ends, giving the
			// player a moment before enemies count.
			Invoke("DelayOpenPlayerCollder", 2f);
		
			// Clearing and saving the flag means later runs skip the guide, and Update's guide
			// check stops at once.
			GameSetting.s_bNewGuide = false;
			GameSetting.SaveNewGuide();

			m_IsNewplayer = false;

			ShowBossModleItemS();

            GameObject.Find("MapContian").SendMessage("InitNewPlayer", false, SendMessageOptions.DontRequireReceiver);

			GameObject.Find("SoundManager").gameObject.SendMessage("InitNewPlayer",GameSetting.s_bNewGuide, SendMessageOptions.DontRequireReceiver);

			if (null != newplayerGo)
			{
				Destroy(newplayerGo);
			}

			mainApp.AddUseItemDele();
		}
		else
		{
			mainApp.NewPlayerGirdPauseGame();
			playerGrid.gameObject.SetActive(true);
			// The stage advances by exactly one per marker reached, and the panel picture follows
			// the new stage.
			newPlayerGridType += 1;
			playerGrid.ControlPlayGridType(newPlayerGridType);

			this.gameObject.SendMessage("NewPlayerControll", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// 进行新手玩法的延时器。
	/// </summary>
	private void DelayOpenPlayerCollder()
	{
		// Sent to this object's components; false ends the guide-time immunity to monsters.
		this.gameObject.SendMessage("NewPlayGridIgnorMonster", false, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
	#region 初始化敌人攻击道具ͣ
	/// <summary>
	/// 初始化BOSS攻击道具的对象。
	/// </summary>
	private void InistateBossItem()
	{
		// Array positions matter. InitBossItemDetal rolls an index from 0 to 6, gives slot 5
		// special handling, and spawns slot 6 with a different offset.
		bossItems = new GameObject[7];
		//金属杆
		bossItems[0] = (GameObject)Resources.Load("OBJECT/Item1");
		//逃跑罐
		bossItems[1] = (GameObject)Resources.Load("OBJECT/Item2");
		//火鸡坤
		bossItems[2] = (GameObject)Resources.Load("OBJECT/Item3");
		//香蕉皮
		bossItems[3] = (GameObject)Resources.Load("OBJECT/Item4");
		//滚雪球
		bossItems[4] = (GameObject)Resources.Load("OBJECT/Item5");
		//音波
		bossItems[5] = (GameObject)Resources.Load("OBJECT/Item6");
		//普通砖块
		bossItems[6] = (GameObject)Resources.Load("OBJECT/Item7");
	}
	#endregion
	#region BOSS继续攻击道具的方法ͣ
	/// <summary>
	///  8000米后进行BOSS战斗 1PM = 10积分。
	/// </summary>
	private void StartCountDonwBossComing()
	{
		//干掉BOSS啦
		mapIsReadyTim = new Timer(2f);
		// Starts the boss intro two seconds later by showing the warning banner.
		mapIsReadyTim.tick += new Timer.EventHandler(ShowBossComWaring);
		timerList.Add(mapIsReadyTim);
		mapIsReadyTim.Start();
	
	}
	/// <summary>
	/// 展示BOSS警告。
	/// </summary>
	private void ShowBossComWaring()
	{
		// The one-shot intro timer removes itself so it is not updated again.
		if (mapIsReadyTim != null)
		{
			timerList.Remove(mapIsReadyTim);
		}
		mainApp.HidenUiItems();

		// bossCom always holds the banner currently shown. HidenBossComInfo destroys whatever it
		// points to when the next tip timer fires.
		bossCom = Instantiate(Resources.Load("UI/BossWaringInfo")) as GameObject;
		bossCom.transform.parent = GameObject.Find("UI Root/Anchor_Center").gameObject.transform;
		bossCom.transform.localScale = Vector3.one;
		bossCom.transform.localPosition = Vector3.one;

		// Handlers on one tick run in the order they were added. The old banner is hidden and
		// bossTipInfo cleared first; then ShowBossComeTexture assigns a fresh banner and timer.
		// The reverse order would destroy the new banner at once.
		bossTipInfo = new Timer(2.5f);
		bossTipInfo.tick += new Timer.EventHandler(HidenBossComInfo);
		bossTipInfo.tick += new Timer.EventHandler(ShowBossComeTexture);
		timerList.Add(bossTipInfo);
		bossTipInfo.Start();

		// Switches to the boss music track; ClearBossTimer switches back with 0.
		GameObject.Find("SoundManager").SendMessage("ChangeSoundMusic", 1, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// 显示BOSS来
	/// </summary>
	private void ShowBossComeTexture()
	{
		// Replaces the warning with the attack banner, placed 160 units above centre.
		bossCom = Instantiate(Resources.Load("UI/BossAttackInfo")) as GameObject;
		bossCom.transform.parent = GameObject.Find("UI Root/Anchor_Center").gameObject.transform;
		bossCom.transform.localScale = Vector3.one;
		bossCom.transform.localPosition = new Vector3(0, 160, 0);

		bossTipInfo = new Timer(2f);
		bossTipInfo.tick += new Timer.EventHandler(HidenBossComInfo);
		// Same ordering rule as the warning: hide first, then move the boss behind the player.
		bossTipInfo.tick += new Timer.EventHandler(BossCommBehindPlayer);
		timerList.Add(bossTipInfo);
		bossTipInfo.Start();
		
		// guiKe is detached and parked far below the scene until BossRoudGuiKe attaches it to the
		// boss mesh.
		if (null != guiKe)
		{
			guiKe.transform.parent = null;
			guiKe.transform.position = new Vector3(0, -300, 0);
		}
	}
	/// <summary>
	/// BOSS出来来试图隐藏，并先现在玩家后面。
	/// </summary>
	private void BossCommBehindPlayer()
	{
		// Resets the boss mesh offset and the hit counter before the entry tween.
		// BaseBallAttackEnemy counts up from this zero to the seventh hit.
		eneymObj.transform.FindChild("longgui").transform.localPosition = Vector3.zero;
		eneymObj.SendMessage("CControlEnemy", SendMessageOptions.DontRequireReceiver);
		
		attackBossTimes = 0;
		// BossMoveToPlayerB has an empty body, so this 0.1 s tween acts as a short delay before
		// BossRoudGuiKe.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", -10f, "to", 160f, "time", 0.1f, "onupdate", "BossMoveToPlayerB",
				"oncomplete", "BossRoudGuiKe"));
	}
	/// <summary>
	/// Kept as an iTween onupdate target; iTween calls it by name with the tweened float.
	/// </summary>
	private void BossMoveToPlayerB(float xpos)
	{

	}
	/// <summary>
	/// BOSS攻击时一个怪攻击的内容。（显示BOSS,柜子抛出。BOSS飞翔的计算。）
	/// </summary>
	private void BossRoudGuiKe()
	{
		// Attaches guiKe to the boss mesh with a fixed offset, rotation and scale, enlarges the
		// enemy to 1.3, then flies it in over 2 s.
		GameObject guiMesh = eneymObj.transform.FindChild("longgui").gameObject;
		guiKe.transform.parent = guiMesh.transform;
		guiKe.transform.localPosition = new Vector3(0, -13, 0);
		guiKe.transform.localEulerAngles = new Vector3(-90, 7, 7);
		guiKe.transform.localScale = new Vector3(130, 130, 130);

		eneymObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		eneymObj.SendMessage("BossRunToFly", SendMessageOptions.DontRequireReceiver);

		iTween.ValueTo(this.gameObject, iTween.Hash("from", new Vector3(-150, 130, 0), "to", new Vector3(230, 40, 0), "time", 2f, "onupdate", "BossMoveToPlayerD",
			"oncomplete", "BossJumpUpGuiKe"));
	}
	/// <summary>
	///  跳起来。
	/// </summary>
	/// <param name="pos"></param>
	private void BossMoveToPlayerD(Vector3 pos)
	{
		// The tweened value is an offset from the player's current x, so the boss keeps pace with
		// a running player. With the player at x 1000 and value (230, 40, 0), the boss sits at
		// (1230, 41, 0).
		eneymObj.transform.localPosition = new Vector3(this.transform.localPosition.x, 1, 0) + pos;
	}
	/// <summary>
	/// 抛出道具
	/// </summary>
	private void BossJumpUpGuiKe()
	{
		// The one-unit tween from 231 to 230 holds the boss 230 ahead of the player for 1.5 s. The
		// mesh turns to face the player after a 1 s delay, and then throwing begins.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", new Vector3(231, 40, 0), "to", new Vector3(230, 40, 0), "time", 1.5f, "onupdate",
			"BossMoveToPlayerD", "oncomplete", "BossIsReadyToThrowItem"));

		GameObject guiMesh = eneymObj.transform.FindChild("longgui").gameObject;
		iTween.RotateTo(guiMesh.gameObject, iTween.Hash("rotation", new Vector3(0, -90, 0), "time", 0.5f, "delay", 1.0f));
	}
	/// <summary>
	/// Announces the boss, re-enables pause, enters boss mode and starts the fight.
	/// </summary>
	private void BossIsReadyToThrowItem()
	{
		eneymObj.SendMessage("BossLaugh", SendMessageOptions.DontRequireReceiver);
		//我回来啦！
		bossCom = Instantiate(Resources.Load("UI/BossHH")) as GameObject;
		bossCom.transform.parent = GameObject.Find("UI Root/Anchor_Center").gameObject.transform;
		bossCom.transform.localScale = Vector3.one;
		bossCom.transform.localPosition = new Vector3(160, 400, 0);
        mainApp.CanUsePauseBtn(true);
		eneymObj.SendMessage("EnterBossModle", SendMessageOptions.DontRequireReceiver);
        
		// The 120 s exit timer must exist before StartBossThrowItem runs, because that method
		// returns at once while bossExitTim is null.
		CactorInitBossTim();
		StartBossThrowItem();
        // The panel is hidden rather than destroyed, so ShowBossUI can reuse it to announce the
        // outcome.
        Invoke("HidenBossHHUI", 1f);
	}
	/// <summary>
	/// 隐藏BOSS来啦～
	/// </summary>
	private void HidenBossHHUI()
	{
		if (null != bossCom)
		{
			bossCom.SetActive(false);
		}
	}

	/// <summary>
	/// 1为杀死BOSS 2为被BOSS杀死
	/// </summary>
	/// <param name="type"></param>
	private void ShowBossUI(int type)
	{
		// Reuses the panel left in bossCom by BossIsReadyToThrowItem and swaps its texture.
		// ShowBossUITip passes 1 after a kill, and HidenBossInSecen passes 2 after the boss
		// leaves. bossCom must still be set when this is called.
		bossCom.SetActive(true);
		if (type == 1)
		{
			bossCom.GetComponent<UITexture>().mainTexture = Resources.Load("res/UI/Atlas/GUIGameBossUI/i will back") as Texture2D;
		}
		else
		{
			bossCom.GetComponent<UITexture>().mainTexture = Resources.Load("res/UI/Atlas/GUIGameBossUI/dawo") as Texture2D;
		}
        Invoke("HidenBossHHUI", 1f);
	}

	/// <summary>
	/// 胜利者飞翔
	/// </summary>
	private void ShowSuccessKillBossTexture()
	{
		// The kill banner uses its own field, so HidenBossComInfo can remove it alongside any
		// panel still in bossCom.
		bossKillSuss = Instantiate(Resources.Load("UI/WinBossAttackInfo")) as GameObject;
		bossKillSuss.transform.parent = GameObject.Find("UI Root/Anchor_Center").gameObject.transform;
		bossKillSuss.transform.localScale = Vector3.one;
		bossKillSuss.transform.localPosition = new Vector3(0, 200, 0);

		bossTipInfo = new Timer(2f);
		bossTipInfo.tick += new Timer.EventHandler(HidenBossComInfo);
		timerList.Add(bossTipInfo);
		bossTipInfo.Start();
	}
	/// <summary>
	/// 隐藏BOSS模式的信息。
	/// </summary>
	private void HidenBossComInfo()
	{
		// Shared tick handler for every tip timer. It drops the timer and destroys both banner
		// fields if they are set, so any panel kept in bossCom is removed as well.
		timerList.Remove(bossTipInfo);
		bossTipInfo = null;

		if (null != bossCom)
		{
			Destroy(bossCom);
			bossCom = null;
		}

		if (null != bossKillSuss)
		{
			Destroy(bossKillSuss);
			bossKillSuss = null;
		}
	}
	/// <summary>
	/// BOSS离开计时器的初始化。
	/// </summary>
	public void CactorInitBossTim()
	{
		// Limits the boss fight to 120 s of unpaused time; when it ticks, BossLeave runs.
		bossExitTim = new Timer(120);
		bossExitTim.tick += new Timer.EventHandler(BossLeave);
		timerList.Add(bossExitTim);
		bossExitTim.Start();
	}
	/// <summary>
	/// BOSS离开
	/// </summary>
	public void BossLeave()
	{
		// bossHaveRunAway blocks PlayerDeadBossBehindPlayer from summoning the boss again this
		// run. Clearing bossExitTim also ends the throw loop, since StartBossThrowItem checks it.
		bossHaveRunAway = true;
		ClearBossTimer();
		eneymObj.SendMessage("BossTimeToLeave", SendMessageOptions.DontRequireReceiver);
		this.gameObject.SendMessage("EnableBossModle", false, SendMessageOptions.DontRequireReceiver);
		// The scene is cleaned up 1.5 s later, giving the enemy's leave animation time to play.
		Invoke("HidenBossInSecen", 1.5f);
		mData.endBossModel();
	}
	/// <summary>
	/// BOSS结束。
	/// </summary>
	private void HidenBossInSecen()
	{
		// iTween.Stop() with no arguments stops every tween in the scene, including thrown items
		// still in flight. The enemy is then shrunk to 0.01 so it stays present but out of sight.
		iTween.Stop();
		ShowBossUI(2);
		eneymObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		mainApp.ShowUiItems();
		ShowBossModleItemS();
	}

	/// <summary>
	/// BOSS扔出道具入口。
	/// </summary>
	private void StartBossThrowItem()
	{
		// A null exit timer means the fight is over, so the loop stops here.
		if (bossExitTim == null)
		{
			return;
		}
		// Each round waits 2.5 to 3.5 s. The tick spawns items and then calls this method again,
		// so the loop keeps going until ClearBossTimer runs.
		float ranF = UnityEngine.Random.Range(2.5f, 3.5f);
		if (bossAttackTim != null && timerList.Contains(bossAttackTim))
		{
			timerList.Remove(bossAttackTim);
		}
		bossAttackTim = new Timer(ranF); 
		bossAttackTim.tick += new Timer.EventHandler(InitBossItem);
		bossAttackTim.tick += new Timer.EventHandler(StartBossThrowItem);
		timerList.Add(bossAttackTim);
		bossAttackTim.Start();
		// bossDropItemTimes counts finished rounds, incremented in InitBossItem. Rounds 0, 3, 6
		// and so on use the fire animation; the others use the throw animation.
		if (bossDropItemTimes % 3 == 0)
		{
            // The animation starts half a second before the items spawn, so the motion comes
            // before the projectiles.
            Invoke("PlayEnemyFire", ranF - 0.5f); 
		}
		else
		{
			Invoke("PlayEnemyThrowItem", ranF - 0.5f);
		}
	}
	/// <summary>
	/// Forwards the command to the enemy's own controller.
	/// </summary>
	private void JsControllEnemy()
	{
		eneymObj.SendMessage("JsControlEnemy", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// 抛出攻击道具
	/// </summary>
	private void PlayEnemyThrowItem()
	{
		// true selects the throwing animation on the enemy and false the fire animation; both
		// share one message.
		eneymObj.SendMessage("BossThrowItem", true, SendMessageOptions.DontRequireReceiver);
	}
	private void PlayEnemyFire()
	{
		eneymObj.SendMessage("BossThrowItem", false, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// /球场球员互动。
	/// </summary>
	/// <param name="baseBall"></param>
	private void BaseBallAttackEnemy(GameObject baseBall)
	{
		// Only seven hits count. Items arriving after the seventh return here before they are
		// removed from bossThrowItem.
		if (attackBossTimes >= 7)//第7个是个柜子。
		{
			return;
		}
		// The component is added by type name, so it must exist under exactly that name.
		baseBall.AddComponent("BossAttackItem");
		// The item flies over 1 s to a point 120 ahead of the boss at height 60, in the boss's
		// lane.
		iTween.MoveTo(baseBall, new Vector3(eneymObj.transform.localPosition.x + 120, 60, eneymObj.transform.localPosition.z), 1);
		attackBossTimes++;
		// The seventh hit ends the fight. Throwing stops, the boss spins 1080 degrees around z and
		// flies 500 forward and 800 up over 1.5 s, and ShowBossUITip then announces the kill.
		if (attackBossTimes == 7)
		{
			this.gameObject.SendMessage("EnableBossModle", false, SendMessageOptions.DontRequireReceiver);
			//关闭定时器
			ClearBossTimer();
			Invoke("BossCControll", 1f);
			// Random.Range(1, 4) with integers returns 1, 2 or 3, so the spin is positive in one
			// case out of three.
			iTween.RotateTo(eneymObj.gameObject, iTween.Hash("rotation", new Vector3(0, 0, UnityEngine.Random.Range(1, 4) == 2 ? 1080 : -1080), "time", 1f, "delay", 0.1f));
			//移动
			iTween.ValueTo(this.gameObject, iTween.Hash("from", eneymObj.transform.localPosition, "to", eneymObj.transform.localPosition + new Vector3(500, 800, 0), "time", 1.5f, "onupdate", "BossFlayAway",
				"oncomplete", "ShowBossUITip", "delay", 0.1f));

			// Counted once per kill. It also stops PlayerDeadBossBehindPlayer from summoning the
			// boss again this run.
			mainApp.TaskKillBossTime += 1;

			if (mainApp.m_GameChallControl == null)
			{
				if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.KILL_BOSS_TIMES))
				{
					foreach (var item in mainApp.m_Task.TaskList)
					{
						// Only the first unfinished kill task is advanced. The saved total grows
						// by one and the tip appears when it equals the task's aim.
						if (item.ID == (int)EStatisticsTask.KILL_BOSS_TIMES && item.AimNumber > GameSetting.s_iTaskBOSS)
						{
							GameSetting.s_iTaskBOSS += 1;
							GameSetting.SaveTaskBOSS();
							if (item.AimNumber == GameSetting.s_iTaskBOSS)
							{
								Debug.Log(item.Desc);
								mainApp.m_TaskTips.ShowTaskTip(item.Desc);
							}
							break;
						}
					}
				}
			}
		}
		else if (UnityEngine.Random.Range(1, 4) == 2)
		{
			//暴走！
			iTween.RotateTo(eneymObj.gameObject, iTween.Hash("rotation", new Vector3(0, UnityEngine.Random.Range(1, 4) == 2 ? 1080 : -1080, 0), "time", 1.1f, "delay", 0.1f));

			if (null == m_SoundManager)
			{
				m_SoundManager = GameObject.Find("SoundManager");
			}
			m_SoundManager.SendMessage("PlayBossBeAttack", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			eneymObj.SendMessage("BossBeAttack", SendMessageOptions.DontRequireReceiver);
		}
		// Once taken from the list, the item is no longer destroyed by HidenBossThrowItemS.
		bossThrowItem.Remove(baseBall);
	}
	/// <summary>
	/// 更改位置
	/// </summary>
	private void BossBackToNormalPos()
	{
		// After a 0.6 s delay, moves the boss's z back to the -24 lane over 0.6 s, changing z
		// only.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", eneymObj.transform.localPosition.z, "to", -24f, "time", 0.6f, "delay", 0.6f,
			"onupdate", "UpdateBossPosZ"));
	}
	private void UpdateBossPosZ(float zPos)
	{
		eneymObj.transform.localPosition = new Vector3(eneymObj.transform.localPosition.x, eneymObj.transform.localPosition.y, zPos);
	}
	private void BossCControll()
	{
		// Starts the enemy's leave behaviour; BaseBallAttackEnemy calls it one second after the
		// seventh hit.
		eneymObj.SendMessage("BossTimeToLeave", SendMessageOptions.DontRequireReceiver);
	}
	private void BossFlayAway(Vector3 pos)
	{
		eneymObj.transform.localPosition = pos;
	}
	/// <summary>
	/// Shows the outcome texture, then one second later awards the kill.
	/// </summary>
	private void ShowBossUITip()
	{
		ShowBossUI(1);
		Invoke("KillBossSuccess", 1);
	}
	private void PlayerEEEEE()
	{
		// Restarts the throw loop; it does nothing unless the exit timer is still set.
		StartBossThrowItem();
	}
	/// <summary>
	/// 玩家击杀BOSS成功。
	/// </summary>
	private void KillBossSuccess()
	{
		//显示击败BOSS字体
		ShowSuccessKillBossTexture();
		//增加积分
		killBossScore += 5000;
		//刷新积分显示。
		mainApp.ShowUiItems();
		//开启GUI的解锁功能
		mainApp.GetUnLockPlayerItem();

		// KillBossSuccess adds 5000 to killBossScore, which ReceiveScoreAndDis adds into the score
		// label. It then shows the banner, restores the HUD and cleans up the boss items before
		// ending boss mode on the map.
		ShowBossModleItemS();

        mData.endBossModel();
	}
	/// <summary>
	/// Removing both timers from the list stops them ticking; the fields are nulled so
	/// StartBossThrowItem sees the fight as over.
	/// </summary>
	private void ClearBossTimer()
	{
		if (bossExitTim != null)
		{
			timerList.Remove(bossExitTim);
			bossExitTim = null;
		}

		if (bossAttackTim != null)
		{
			timerList.Remove(bossAttackTim);
			bossAttackTim = null;
		}

		// The sound manager is looked up once and cached for later calls.
		if (null == m_SoundManager)
		{
			m_SoundManager = GameObject.Find("SoundManager");
		}
		m_SoundManager.SendMessage("ChangeSoundMusic", 0, SendMessageOptions.DontRequireReceiver);
	}
	private void UpdateEnemyFloat(float yPos)
	{
		// Keeps the enemy 200 ahead of the player on x at the given height.
		eneymObj.transform.localPosition = new Vector3(this.transform.localPosition.x + 200, yPos, eneymObj.transform.localPosition.z);
	}
	private void InitBossItem()
	{
		// Allows at most one slot-5 item per round; InitBossItemDetal clears the flag when it lets
		// one through.
		firstBosItemAttack = true;
		// Three distance bands with two items each gives six items per round. zPosList is cleared
		// for each band, so the two items in a band take different lanes.
		for (int i = 0; i < 3;i++)
		{
			zPosList.Clear();
			BossItemModle modle = BossItemModle.Near;
			if (i == 1)//中
			{
				modle = BossItemModle.Middle;
			}
			else if (i == 2)//远
			{
				modle = BossItemModle.Far;
			}
			InitBossItemDetal(modle);
			InitBossItemDetal(modle);
		}
		bossDropItemTimes++;
	}

	private void InitBossItemDetal(BossItemModle modele)
	{
		// The integer overload excludes the upper bound, so indexes run 0 to 6. On even round
		// counts, the first slot-5 roll is kept; any other 5 becomes 6. With a count of 2, a first
		// 5 stays and a second 5 becomes 6; with a count of 1, every 5 becomes 6.
		int ranInt = UnityEngine.Random.Range(0, 7);
		if (firstBosItemAttack && ranInt == 5 && bossDropItemTimes % 2 == 0)
		{
			firstBosItemAttack = false;
		}
		else if (ranInt == 5)
		{
			ranInt = 6;
		}
		GameObject bossItem = Instantiate(bossItems[ranInt]) as GameObject;
		bossThrowItem.Add(bossItem);

		// Slot 6 spawns further back from the boss than the other items.
		if (ranInt == 6)//如果是方砖块
		{
			bossItem.transform.localPosition = eneymObj.transform.localPosition + new Vector3(-30, 25, 0);
		}
		else
		{
			bossItem.transform.localPosition = eneymObj.transform.localPosition + new Vector3(-6, 25, 0);
		}
		float posZI = GetPosz();
		Vector3[] movPos = new Vector3[2];

		// Each item drops from height 60 to -8 at a fixed distance ahead of the player's x: 250
		// for near, 405 for middle, and 585 then 580 for far.
		if (modele == BossItemModle.Near)
		{
			movPos[0] = new Vector3(base.gameObject.transform.localPosition.x + 250, 60, posZI);
			movPos[1] = new Vector3(base.gameObject.transform.localPosition.x + 250, -8, posZI);
		}
		else if (modele == BossItemModle.Middle)
		{
			movPos[0] = new Vector3(base.gameObject.transform.localPosition.x + 405, 60, posZI);
			movPos[1] = new Vector3(base.gameObject.transform.localPosition.x + 405, -8, posZI);
		}
		else
		{
			movPos[0] = new Vector3(base.gameObject.transform.localPosition.x + 585, 60, posZI);
			movPos[1] = new Vector3(base.gameObject.transform.localPosition.x + 580, -8, posZI);
		}
		// A spring ease over a random 0.8 to 1.3 s, with a 0.5 s scale-up, spreads out the landing
		// times.
		iTween.MoveTo(bossItem, iTween.Hash(
			"path", movPos,
			"time", UnityEngine.Random.Range(0.8f,1.3f),
			 "easetype", iTween.EaseType.spring
			));
		iTween.ScaleTo(bossItem, Vector3.one, 0.5f);
	}

	#endregion
	/// <summary>
	/// BOSS道具Z轴的随机值防止老六没反应过来。
	/// </summary>
	/// <returns></returns>
	private float GetPosz()
	{
		// Rolls 1 to 3 and maps 2 to z -40, 3 to z 40 and 1 to z 0, rolling again through
		// recursion if that lane is taken. A fourth call between clears would find every lane
		// taken and never return; InitBossItemDetal makes two calls per clear.
		int ranInt = UnityEngine.Random.Range(1, 4);
		if (ranInt == 2)
		{
			if (zPosList.Contains(-40))
			{
				return GetPosz();
			}
			else
			{
				zPosList.Add(-40f);
				return -40;
			}
		}
		else if (ranInt == 3)
		{
			if (zPosList.Contains(40))
			{
				return GetPosz();
			}
			else
			{
				zPosList.Add(40);
				return 40;
			}
		}
		else
		{
			if (zPosList.Contains(0))
			{
				return GetPosz();
			}
			else
			{
				zPosList.Add(0);
				return 0;
			}
		}
	}
	/// <summary>
	/// Lanes already used in the current distance band, shared by InitBossItem (which clears it)
	/// and GetPosz (which fills it).
	/// </summary>
	private List<float> zPosList = new List<float>();
	#region 刷新进度显示信息ͣ
	/// <summary>
	/// 初始化玩家光效和界面显示。
	/// </summary>
	private void FintPlayerLight()
	{
		// Runs one second after Start and shows the HUD. In a guide run it hides the sprint button
		// and starts watching the first marker.
		centerObj.SetActive(true);
		if (GameSetting.s_bNewGuide)
		{
			//显示按下操作的图片。
			centerObj.transform.FindChild("SprintBtn").gameObject.SetActive(false);
			m_IsNewplayer = true;
			// Stage numbers start at 1, so the first target is marker 0, the up marker.
			m_NewPlayerTarget = newPlayerGridLocalPos[newPlayerGridType-1];
			GameObject.Find("SoundManager").gameObject.SendMessage("InitNewPlayer", GameSetting.s_bNewGuide, SendMessageOptions.DontRequireReceiver);
			//给当前新手物体添加滑动操作。
			this.gameObject.SendMessage("ControllNewPlaySwip",true, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			this.gameObject.SendMessage("SetShowHarderFalse", SendMessageOptions.DontRequireReceiver);
		}

		// The particle system is found by a fixed path and kept hidden and stopped until
		// CMD_SHOW_LIGHT. Its parent becomes m_PlayerObj, the model that the growing pickup
		// scales.
		psLight = (this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh/Prisoner(MecAnim)/light").GetComponent<ParticleSystem>());
        psLight.renderer.enabled = false;
		psLight.Stop();
		m_PlayerObj = psLight.transform.parent.gameObject;
	}
	/// <summary>
	/// 找光效创建位置
	/// </summary>
	private void ContinueRunFindPlayerLight()
	{
		// Repeats only the light and model lookup from FintPlayerLight, without touching the HUD
		// or the guide.
		psLight = (this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh/Prisoner(MecAnim)/light").GetComponent<ParticleSystem>());
        psLight.renderer.enabled = false;
		psLight.Stop();
		m_PlayerObj = psLight.transform.parent.gameObject;
	}
	/// <summary>
	/// index 0:金币 1：距离 2：特殊金币
	/// </summary>
	/// <param name="info"></param>
	private void ReceiveScoreAndDis(int[] info)
	{
		// info holds the coin total, the distance and the special-coin total. Coin doubling
		// changes the caller's array in place.
		if (coinNumber != info[0])
		{
			// Each active double-coin source doubles the incoming total, so both together multiply
			// it by four: a raw 10 becomes 40.
			if (GameSetting.s_bDoubleGold)
			{
				info[0] += info[0];
			}
			if (mainApp.isDoubleCoin)
			{
				info[0] += info[0];
			}

			// addCoin is the gain since the last stored total, which already includes doubling.
			// While doubling is on, a repeated raw 10 against a stored 40 comes back through here
			// with addCoin 0.
			int addCoin = info[0] - coinNumber;
			coinNumber = info[0];
			if (isDisChallengeModle == false && GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NORMAL_GAME)
			{
				scoreLab.text = coinNumber.ToString();
			}

			//统计任务
			if (mainApp.m_GameChallControl == null)
			{
				if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.COLLECT_GOLD_NUM))
				{
					foreach (var item in mainApp.m_Task.TaskList)
					{
						if (item.ID == (int)EStatisticsTask.COLLECT_GOLD_NUM
							&& item.AimNumber > GameSetting.s_iTaskGold)
						{
							GameSetting.s_iTaskGold += addCoin;
							// Progress is saved on every fifth frame that adds coins, and again
							// once the aim is reached. The guard on AimNumber keeps the tip from
							// showing twice.
							if (Time.frameCount % 5 == 0 && addCoin > 0)
							{
								GameSetting.SaveTaskGold();
							}
							if (item.AimNumber <= GameSetting.s_iTaskGold)
							{
								GameSetting.SaveTaskGold();
								Debug.Log(item.Desc);
								mainApp.m_TaskTips.ShowTaskTip(item.Desc);
							}
							break;
						}
					}
				}
			}
		}
		if (disNumber != info[1])
		{
			disNumber = info[1];
			//根据任务的形式切换距离计算
			if (isDisChallengeModle)
			{
				mainApp.UpdateChallengeData(disNumber, (int)Game.GeneralTD.CHALLENGE_STATISTICS.RUN_DIS);
			}
			else if (GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NORMAL_GAME)
			{
				// The distance label shows the combined score: (distance + coins) × 10 + boss
				// score + 50 per knocked object. Distance 120, 30 coins, one boss kill and 2
				// knocks gives 1500 + 5000 + 100 = 6600.
				disLab.text = ((disNumber + coinNumber) * 10 + killBossScore + m_BiggerCollison*50).ToString();
				m_cGUIDisInfo.ShowDis(disNumber);
			}

			//进行统计任务
			if (isRecordDis && mainApp.m_GameChallControl == null)
			{
				if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.PAOBU_DIS))
				{
					foreach (var item in mainApp.m_Task.TaskList)
					{
						if (item.ID == (int)EStatisticsTask.PAOBU_DIS && item.AimNumber > GameSetting.s_iTaskDistance)
						{
							// Distance progress is the current run's distance, not a running sum.
							// isRecordDis is cleared after completion so later calls skip the
							// check.
							GameSetting.s_iTaskDistance = disNumber;
							if (item.AimNumber <= GameSetting.s_iTaskDistance)
							{
								GameSetting.SaveTaskDistance();
								Debug.Log(item.Desc);
								mainApp.m_TaskTips.ShowTaskTip(item.Desc);
								isRecordDis = false;
							}
							break;
						}
					}
				}
			}
		}

		// Special coins are only stored for other components to read.
		if (specialCoinCount != info[2])
		{
			specialCoinCount = info[2];
		}
	}
	#endregion
	/// <summary>
	/// Local position of the guide marker the player is heading to; Update measures distance to it.
	/// </summary>
	private Vector3 m_NewPlayerTarget = Vector3.zero;
	void Update()
	{
		//距离是否接近，锁定目标并显示。
		if (GameSetting.s_bNewGuide && m_IsNewplayer && Vector3.Distance(m_NewPlayerTarget, this.transform.localPosition) <= 80)
		{
			m_IsNewplayer = false;
			if (newPlayerGridType == 1 && !m_IsNewplayerR)
			{
				ShowNewPlayerGrid();
				m_IsNewplayerR = true;
			}
			else
			{
				ShowNewPlayGridType();
			}
		}
	}

	/// <summary>
	/// All timers, including boss and cooldown timers, are advanced here, so setting gamePause
	/// freezes every countdown together. In this class only ReSumeStateTime clears it.
	/// </summary>
	private void LateUpdate()
	{
		if (gamePause)
		{
			return;
		}
		//计时器
		for (int i = 0; i < timerList.Count; i++)
			timerList[i].Update(Time.deltaTime);
	}

	#region 道具加速ͣ
	/// <summary>
	/// 加速道具开启，添加拖尾，开启计时。
	/// </summary>
	/// <param name="SprintTimF"></param>
	public void StartSprint(float SprintTimF)
	{
		// The enemy is notified even when the call only clears sprint. Apart from the zero check,
		// the length comes from m_SprintTime, not the argument.
		eneymObj.SendMessage("CControlEnemy", SendMessageOptions.DontRequireReceiver);
		if (SprintTimF == 0)
		{
			isSprint = false;
			return;
		}

		statControll.ShowStateByIndex((int)EStatusIndex.SPRINT, m_SprintTime);
		// A fresh sprint ends invisibility and magnet, including their effects, and sets all four
		// state flags. Growing and run-faster are left running.
		if (sprintTim == null)
		{
            if (invincibleTim != null)
            {
                timerList.Remove(invincibleTim);
                invincibleTim = null;
                Destroy(m_invincible);
                m_invincible = null;
            }

            if (ciTieTimer != null)
            {
                timerList.Remove(ciTieTimer);
                ciTieTimer = null;
                Destroy(m_CiTieTimeObj);
                m_CiTieTimeObj = null;
            }

			bool[] stateFlags = new bool[4] { true, true, true, true };
			this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
			ControllAbsorbCoinManager(stateFlags);

			isSprint = true;
			sprintTim = new Timer(m_SprintTime); 
			sprintTim.tick += new Timer.EventHandler(StopSprint);
			timerList.Add(sprintTim);
			sprintTim.Start();

			// The EFFEntry.MAGNET branch of CreateSprintEff is the one that builds the sprint
			// trail in m_Sprint.
			CreateSprintEff((int)EFFEntry.MAGNET);
		}
		else
		{
			// Picking up sprint again restarts the full length instead of adding to it; 3 s left
			// becomes m_SprintTime again.
			timerList.Remove(sprintTim);
			sprintTim = new Timer(m_SprintTime); 
			sprintTim.tick += new Timer.EventHandler(StopSprint);
			timerList.Add(sprintTim);
			sprintTim.Start();
		}
	}
	/// <summary>
	/// 控制动态障碍物的吸收。
	/// </summary>
	/// <param name="isAbsorb"></param>
	private void ControllAbsorbCoinManager(bool[] isAbsorb)
	{
		// Only entry 3 of the flag array reaches the obstacles. The scene is searched on every
		// call, so obstacles spawned later pick up the state at the next broadcast.
		UnStaticObstacleControll[] arr = GameObject.FindObjectsOfType<UnStaticObstacleControll>();
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i].ControllAbsorbCoin(isAbsorb[3]);
		}
	}
	/// <summary>
	/// 滑动屏幕时暂停并显示下滑的状态。
	/// </summary>
	public void PauseStateTime()
	{
		// Freezes all timers in LateUpdate and pauses the status animation.
		gamePause = true;
		statControll.ControllItweenState(true);
	}
	private void ReSumeStateTime()
	{
		gamePause = false;
	}
	/// <summary>
	/// 加速道具计时器，计时结束时触发关闭动作
	/// </summary>
	private void StopSprint()
	{
		//计时器释放
		timerList.Remove(sprintTim);
		// After a sprint ends, the flags are rebuilt from what is still running: invisibility
		// keeps entries 1 and 2, and the magnet keeps entry 3.
		sprintTim = null;
		// Cancels any StopSprint call still scheduled by name, so the clean-up is not repeated.
		if (IsInvoking("StopSprint"))
		{
			this.CancelInvoke("StopSprint");
		}

		bool[] stateFlags = new bool[4];
		if(invincibleTim != null)
		{
            stateFlags[1] = true;
            stateFlags[2] = true;
		}
        if (ciTieTimer != null)
        {
            stateFlags[3] = true;
        }
        this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
        ControllAbsorbCoinManager(stateFlags);
		//重置
		isSprint = false;
		Destroy(m_Sprint);
		m_Sprint = null;

		statControll.HidenStateByIndex();
	}
	#endregion
	/// <summary>
	/// 游戏结束时重置状态计时器
	/// </summary>
	private void ReSetPlayerTimer()
	{
		// Game-over reset: every pickup timer and effect is dropped and the cooldown is ended,
		// which also unlocks the item button. Scale then goes back to normal and all four flags
		// are cleared.
		timerList.Remove(sprintTim);
		sprintTim = null;
		
		timerList.Remove(biggerTim);
		biggerTim = null;
		
		timerList.Remove(ciTieTimer);
		ciTieTimer = null;
		
		timerList.Remove(invincibleTim);
		invincibleTim = null;
		
		timerList.Remove(runFasterTim);
		runFasterTim = null;

		if (null != m_Bigger)
		{
			GameObject.Destroy(m_Bigger);
			m_Bigger = null;
		}
		if (null != m_Sprint)
		{
			GameObject.Destroy(m_Sprint);
			m_Sprint = null;
		}
		if (null != m_invincible)
		{
			GameObject.Destroy(m_invincible);
			m_invincible = null;
		}
		if (null != m_RunFaster)
		{
			GameObject.Destroy(m_RunFaster);
			m_RunFaster = null;
		}
		if (null != m_CiTieTimeObj)
		{
			GameObject.Destroy(m_CiTieTimeObj);
			m_CiTieTimeObj = null;
		}

		if (skillCDTimer != null)
		{
			timerList.Remove(skillCDTimer);
			skillCDTimer = null;
			StopSkillCDTimer();
		}

		SetPlayerSizeNromal();
		bool[] stateFlags = new bool[4];
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);
	}

	/// <summary>
	/// 碰撞墙以后，加载结算系统。
	/// 处理道具暂停后，变胖了变回来。
	/// </summary>
	private void GameOverAddReowrd()
	{
		// Order matters. A pending sprint is stopped, the HUD hidden and all pickups reset before
		// gamePause freezes every timer. The possible boss chase and the camera shake follow.
		if (this.IsInvoking("StopSprint"))
		{
			StopSprint();
		}
		centerObj.SetActive(false);
		ReSetPlayerTimer();

		PauseStateTime();
		//检测是否进入BOSS模式
		PlayerDeadBossBehindPlayer();
		mainApp.HidenShireSpr();
		ShakeCamera();
	}
	/// <summary>
	/// 获得玩家一次游戏的跳跃次数。
	/// </summary>
	/// <param name="jumpDiveTimes">
	/// Value1:玩家跳跃次数;
	/// Value2:玩家起飞次数;
	/// Value3:玩家40米时跳跃数量
	///</param>
	private void CSGetJumpDiveTimes(int[] jumpDiveTimes)
	{
		// mainApp may not be resolved yet when this report arrives, so it is looked up lazily.
		if (null == mainApp)
		{
			mainApp = GameObject.Find("UI Root").GetComponent<MainApp2>();
		}
		if (mainApp.m_GameChallControl == null)
		{
			if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.JUMP_TIMES))
			{
				foreach (var item in mainApp.m_Task.TaskList)
				{
					if (item.ID == (int)EStatisticsTask.JUMP_TIMES && item.AimNumber > GameSetting.s_iTaskJump)
					{
                        // The array index is the task enum value minus 8, so the enum values must
                        // match the array's order of jumps, take-offs and 40-metre jumps.
                        mainApp.m_TaskJumpTimes += jumpDiveTimes[(int)EStatisticsTask.JUMP_TIMES - 8];
						if (mainApp.m_TaskJumpTimes > 0)
						{
							// Jumps collect in mainApp and are added to the saved total at once;
							// the tip is shown when the total equals the aim.
							GameSetting.s_iTaskJump += mainApp.m_TaskJumpTimes;
							GameSetting.SaveTaskJump();
							mainApp.m_TaskJumpTimes = 0;
							if (item.AimNumber == GameSetting.s_iTaskJump)
							{
								Debug.Log(item.Desc);
								mainApp.m_TaskTips.ShowTaskTip(item.Desc);
							}
						}
						break;
					}
				}
			}
		}

		if (mainApp.m_GameChallControl == null)
		{
			if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.COULDOWN))
			{
				foreach (var item in mainApp.m_Task.TaskList)
				{
					if (item.ID == (int)EStatisticsTask.COULDOWN && item.AimNumber > GameSetting.s_iTaskSquat)
					{
                        mainApp.m_TaskDiveTimes += jumpDiveTimes[(int)EStatisticsTask.COULDOWN - 8];
						if (mainApp.m_TaskDiveTimes > 0)
						{
							GameSetting.s_iTaskSquat += mainApp.m_TaskDiveTimes;
							GameSetting.SaveTaskSquat();
							mainApp.m_TaskDiveTimes = 0;
							if (item.AimNumber == GameSetting.s_iTaskSquat)
							{
								Debug.Log(item.Desc);
								mainApp.m_TaskTips.ShowTaskTip(item.Desc);
							}
						}
						break;
					}
				}
			}
		}

		if (GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NINJA_WEAVE ||
			GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.WALK_CROSS_VILLAGE ||
			GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.WALK_CROSS_ROCK)
		{
            // In these challenges, any positive 40-metre jump count in one report adds a single
            // point, however large the count.
            mainApp.m_ChallengeJumpTimes = jumpDiveTimes[2];
			if (mainApp.m_ChallengeJumpTimes > 0)
			{
				mainApp.UpdateChallengeData(1, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
			}
			mainApp.m_ChallengeJumpTimes = 0;
		}
	}

	/// <summary>
	/// 震动相机（像抖动一样）
	/// </summary>
	public void ShakeCamera()
	{
		// Shakes the main camera's rotation for half a second.
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0, 1, 2), 0.5f);
	}
	/// <summary>
	/// 玩家转弯动画。
	/// </summary>
	/// <param name="wayType"></param>
	public void CollderWallShakeCamera(int wayType)
	{
        // Direction 1 plays the right turn path and -1 the left, each over 1 s in local space; any
        // other value does nothing.
        if (wayType == 1)//右前
		{
			iTween.MoveTo(m_PlayerRotation.gameObject, iTween.Hash("path", changeLineTrunRight, "time", 1, "islocal", true));
		}
		else if (wayType == -1)//左前。
		{
			iTween.MoveTo(m_PlayerRotation.gameObject, iTween.Hash("path", changeLineTrunLeft, "time", 1, "islocal", true));
		}
    }

    /// <summary>
    /// 距离累加机制，通过当前玩家的XYZ轴。
    /// </summary>
    private void AddRunDis()
    {
    }
    #region 展示失败弹窗及奖励相关ͣ
    /// <summary>
    /// 打开MainApp界面
    /// </summary>
    private void ShowMainAppShowContinueRun()
    {
        // Scheduled three seconds after death by PlayerDeadBossBehindPlayer.
        mainApp.ShowContinueRun();
    }
    /// <summary>
    /// 打开MainApp界面
    /// </summary>
    private void ShowMainAppShowRelive()
    {
        // May run before Start has set mainApp, so it looks it up on demand.
        if (null == mainApp)
        {
            mainApp = GameObject.Find("UI Root").GetComponent<MainApp2>();
        }
        mainApp.ShowRelive();
    }
    #endregion 展示失败弹窗及奖励相关
    #region 道具的使用加速隐身机制ͣ
    private void CreateSprintEff(int type)
	{
		// The effect parent is cached after the first lookup; every effect becomes a child of the
		// player mesh and moves with it.
		if (null == m_EffTrans)
		{
			m_EffTrans = this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh").gameObject.transform;
		}
		// Each type fills its own slot, destroying the previous instance first, so each slot holds
		// at most one effect. MAGNET fills m_Sprint, HARDER m_RunFaster, DOUBLECOIN m_Bigger and
		// INVINCIBLE m_invincible.
		if (type == (int)EFFEntry.MAGNET)
		{
			if (null != m_Sprint)
			{
				Destroy(m_Sprint);
				m_Sprint = null;
			}
			m_Sprint = Instantiate(Resources.Load("EFF/2002")) as GameObject;
			m_Sprint.transform.parent = m_EffTrans;
			m_Sprint.transform.localPosition = new Vector3(15, 6, 0); ;
			m_Sprint.transform.localEulerAngles = new Vector3(0, 90, 0);
			m_Sprint.transform.localScale = Vector3.one;
		}
		else if (type == (int)EFFEntry.HARDER)
		{
			if (null != m_RunFaster)
			{
				Destroy(m_RunFaster);
				m_RunFaster = null;
			}
			m_RunFaster = Instantiate(Resources.Load("EFF/2001")) as GameObject;
			m_RunFaster.transform.parent = m_EffTrans;
			m_RunFaster.transform.localPosition = new Vector3(10, 6, 0); ;
			m_RunFaster.transform.localScale = Vector3.one;
		}
		else if (type == (int)EFFEntry.DOUBLECOIN)
		{
			if (null != m_Bigger)
			{
				Destroy(m_Bigger);
				m_Bigger = null;
			}
			m_Bigger = Instantiate(Resources.Load("EFF/BianDa")) as GameObject;
			m_Bigger.transform.parent = m_EffTrans;
			m_Bigger.transform.localPosition = new Vector3(0, 21, 0);
			m_Bigger.transform.localScale = Vector3.one;
		}
		else if (type == (int)EFFEntry.INVINCIBLE)
        {
			if (null != m_invincible)
			{
				Destroy(m_invincible);
				m_invincible = null;
			}
			m_invincible = Instantiate(Resources.Load("EFF/20004")) as GameObject;
			m_invincible.transform.parent = m_EffTrans;
			m_invincible.transform.localPosition = Vector3.zero;
			m_invincible.transform.localScale = Vector3.one;
		}
    }

	public void CreatCiTieEff()
	{
		// Shows the magnet status for m_CiTieTime and replaces any earlier magnet effect. The
		// timer itself is started by CMD_BECOMMCITI.
		statControll.ShowStateByIndex((int)EStatusIndex.MAGNET, m_CiTieTime);

		EatItemSaveTask((int)EFFEntry.HARDER);
		if (null != m_CiTieTimeObj)
		{
			Destroy(m_CiTieTimeObj);
			m_CiTieTimeObj = null;
		}
		m_CiTieTimeObj = Instantiate(Resources.Load("EFF/2011")) as GameObject;
		m_CiTieTimeObj.transform.parent = this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh").gameObject.transform;
		m_CiTieTimeObj.transform.localPosition = new Vector3(0, 0, -1);
		m_CiTieTimeObj.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// 销毁磁铁特效。
	/// </summary>
	public void DestoryCiTieEff()
	{
		// Destroys the magnet effect if one exists; the timer is left to StopCiTieTime.
		if (null != m_CiTieTimeObj)
		{
			Destroy(m_CiTieTimeObj);
			m_CiTieTimeObj = null;
		}
	}
	/// <summary>
	/// 光创建对象。
	/// </summary>
	public void CMD_SHOW_LIGHT()
	{
        // psLight is null until FintPlayerLight runs one second after Start, so earlier calls do
        // nothing.
        if (null == psLight)
        {
            return;
        }
		psLight.renderer.enabled = true;
		psLight.Play();
    }
	private void CMD_ColliderBossAddGold()
	{
		// The coroutine is started by name, so StopCoroutine("StartCoin") can stop it.
		StartCoroutine("StartCoin");
        if (null == psLight)
        {
            return;
        }
        psLight.renderer.enabled = true;
        psLight.Play();
    }
	/// <summary>
	/// Sends five bonuses of 20, 0.1 s apart, for 100 units over half a second.
	/// </summary>
	private IEnumerator StartCoin()
	{
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("UpdateUnits", 20, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("UpdateUnits", 20, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("UpdateUnits", 20, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("UpdateUnits", 20, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("UpdateUnits", 20, SendMessageOptions.DontRequireReceiver);
	}
	public void CMD_BECOMEBIGGER()
	{
		EatItemSaveTask((int)EFFEntry.MAGNET);
		// The status shows m_BiggerTime + 1 = 6 s: the 5 s timer plus the 1 s shrink tween started
		// by ResetLocalScale.
		statControll.ShowStateByIndex((int)EStatusIndex.DOUBLECOIN, m_BiggerTime + 1);
		//如果吃过加速道具并且加速道具时间没结束则时间叠加，（如果吃加速道具判断集合里有空的东西则不设置）
		if (biggerTim != null)
		{
			// Picking it up while big stops any named scale tween and grows from the current scale
			// to 1.4. The 5 s timer restarts, so a pickup during the shrink grows the model again.
			if (this.gameObject.GetComponent<iTween>())
			{
				iTween[] tws = this.gameObject.GetComponents<iTween>();
				for (int k = 0; k < tws.Length; k++)
				{
					if (tws[k]._name.Equals("ResetLocalScale"))
					{
						iTween.StopByName("ResetLocalScale");
					}
					if (tws[k]._name.Equals("bigger"))
					{
						iTween.StopByName("bigger");
					}
					if (tws[k]._name.Equals("haveBigger"))
					{
						iTween.StopByName("haveBigger");
					}
				}
			}
			iTween.ValueTo(gameObject, iTween.Hash("name", "haveBigger", "from", m_PlayerObj.transform.localScale.x, "to", 1.4f, "time", 1f, "easetype",
				iTween.EaseType.easeOutSine, "onupdate", "SetLoaclScale"));
			timerList.Remove(biggerTim);
			biggerTim = null;
			biggerTim = new Timer(m_BiggerTime);
			biggerTim.tick += new Timer.EventHandler(ResetLocalScale);
			timerList.Add(biggerTim);
			biggerTim.Start();
		}
		else
		{
			// A fresh pickup cancels run-faster, sprint, magnet and invisibility with their
			// effects, and sets flags 2 and 3.
			bool[] stateFlags = new bool[4] { false, false, true, true };

			//如果吃了其他道具则取消该道具计时
			if (runFasterTim != null)
			{
				timerList.Remove(runFasterTim);
				runFasterTim = null;
				GameObject.Destroy(m_RunFaster);
				m_RunFaster = null;
			}
			if (sprintTim != null)
			{
				timerList.Remove(sprintTim);
				sprintTim = null;
				GameObject.Destroy(m_Sprint);
				m_Sprint = null;
			}
			if (ciTieTimer != null)
			{
				timerList.Remove(ciTieTimer);
				ciTieTimer = null;
				GameObject.Destroy(m_CiTieTimeObj);
				m_CiTieTimeObj = null;
			}
			if (invincibleTim != null)
			{
				timerList.Remove(invincibleTim);
				invincibleTim = null;
				GameObject.Destroy(m_invincible);
				m_invincible = null;
			}
			this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
			ControllAbsorbCoinManager(stateFlags);

			//iTween缩放
			iTween.ValueTo(gameObject, iTween.Hash("name", "bigger", "from", 1f, "to", 1.4f, "time", 1f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "SetLoaclScale"));

			//开启，开启后通过里面的TIMER在变胖时间结束后开启自动缩小功能。
			biggerTim = new Timer(m_BiggerTime); 
			biggerTim.tick += new Timer.EventHandler(ResetLocalScale);
			timerList.Add(biggerTim);
			biggerTim.Start();
		}
	}

	private void SetLoaclScale(float value)
	{
		// iTween calls this by name each frame with the tweened scale, applied evenly to all axes.
		m_PlayerObj.transform.localScale = new Vector3(value, value, value);
	}
	private void SetLoaclScaleNorMal(float value)
	{
		m_PlayerObj.transform.localScale = new Vector3(value, value, value);
	}
	/// <summary>
	/// 重置为标准大小，所有道造成任务取消。
	/// </summary>
	private void ResetLocalScale()
	{
		// Shrinks from 1.4 to 1 over 1 s under a name that other methods stop by. biggerTim stays
		// set during the shrink and is cleared only when SetIsBiggerFalse completes.
		iTween.ValueTo(gameObject, iTween.Hash("name", "ResetLocalScale", "from", 1.4f, "to", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutSine, "onupdate",
			"SetLoaclScaleNorMal", "oncomplete", "SetIsBiggerFalse"));
	}
	/// <summary>
	/// 解决跑跳时的问题而设置的。
	/// </summary>
	private void SetPlayerSizeNromal()
	{
		// Stops the three named scale tweens and snaps the model to scale one. NormalSize repeats
		// the snap one second later.
		if (this.gameObject.GetComponent<iTween>())
		{
			var tws = this.gameObject.GetComponents<iTween>();
			if (tws != null)
			{
				for (int index = 0; index < tws.Length; index++)
				{
					if (tws[index]._name.Equals("ResetLocalScale"))
					{
						iTween.StopByName("ResetLocalScale");
					}
					else if (tws[index]._name.Equals("bigger"))
					{
						iTween.StopByName("bigger");
					}
					else if (tws[index]._name.Equals("haveBigger"))
					{
						iTween.StopByName("haveBigger");
					}
				}
			}
		}
		m_PlayerObj.transform.localScale = Vector3.one;
		Invoke("NormalSize", 1);
	}

    /// <summary>
    /// Finds the model again by path if the field has been lost.
    /// </summary>
    private void NormalSize()
    {
		if (null == m_PlayerObj)
		{
			m_PlayerObj = this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh/Prisoner(MecAnim)").gameObject;
		}
        m_PlayerObj.transform.localScale = Vector3.one;
    }

	/// <summary>
	/// 状态计时器，用于处理人物变身后，状态计时器的状态重置。
	/// </summary>
	private void SetIsBiggerFalse()
	{
		// Flags are rebuilt from the timers still running: run-faster or sprint give entries 1 and
		// 3, and invisibility gives entry 2.
		bool[] stateFlags = new bool[4];
		if (runFasterTim != null)
		{
			stateFlags[1] = true;
			stateFlags[3] = true;
		}
		if (sprintTim != null)
		{
			stateFlags[1] = true;
			stateFlags[3] = true;
		}
		if (invincibleTim != null)
		{
			stateFlags[2] = true;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);

		timerList.Remove(biggerTim);
		biggerTim = null;
		if (null != m_Bigger)
		{
			Destroy(m_Bigger);
			m_Bigger = null;
		}

		statControll.HidenStateByIndex();
	}

	/// <summary>
	/// Each knocked object adds 50 to the score label formula.
	/// </summary>
	private void BiggerCollison(Transform collison)
	{
		m_BiggerCollison++;

		// Integer Random.Range(0, 2) yields 0 or 1, so the sideways throw of ±40 is an even split.
		// The object flies 250 to 350 forward and 250 up over 3 s, spinning ±180 on x and y.
		Vector3 pos = collison.localPosition + new Vector3(UnityEngine.Random.Range(250f, 350f), 250, UnityEngine.Random.Range(0, 2) == 0 ? 40 : -40);

		iTween.MoveTo(collison.gameObject, iTween.Hash("position", pos, "time", 3f, "islocal",true));

		Vector3 rot = new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? 180 : -180, UnityEngine.Random.Range(0, 2) == 0 ? 180 : -180, 0);
		iTween.RotateTo(collison.gameObject, rot, 3);

		// With invisibility active, the hit uses up the shield and starts the 5 s cooldown. In box
		// challenges the hit is also counted.
		if (invincibleTim != null)
		{
			StopInvincible();

			StartSkillCDTimer5F();

			if (GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX50 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX200 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX1000)
			{
				mainApp.UpdateChallengeData(1, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
			}
		}
	}

	private void InvinceCollisonTT()
    {
		// Same shield-use branch as BiggerCollison, but it does not knock anything away.
		if (invincibleTim != null)
		{
			StopInvincible();

			StartSkillCDTimer5F();
			if (GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX50 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX200 ||
				GameSetting.s_TaskChallengeRecord.TaskID == (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.PROBOX1000)
			{
				mainApp.UpdateChallengeData(1, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
			}
		}
	}
	/// <summary>
	/// 加速道具
	/// </summary>
	public void CMD_BecomRunFaster()
	{
		// Shows the run-faster status before the timer starts.
		statControll.ShowStateByIndex((int)EStatusIndex.HARDER, m_runFasterTime);
		//如果吃过加速道具并且加速道具时间没结束则时间叠加，（如果吃加速道具判断集合里有空的东西则不设置）
		if (runFasterTim == null)
		{
			// A fresh run-faster cancels every other pickup timer and effect and sets only flag 0.
			// A repeat pickup restarts the full length.
			bool[] stateFlags = new bool[4] { true, false, false, false };

			//如果吃了其他道具则取消该道具计时
			if (biggerTim != null)
			{
				timerList.Remove(biggerTim);
				biggerTim = null;
				GameObject.Destroy(m_Bigger);
				m_Bigger = null;
			}
			if (sprintTim != null)
			{
				timerList.Remove(sprintTim);
				sprintTim = null;
				GameObject.Destroy(m_Sprint);
				m_Sprint = null;
			}
			if (invincibleTim != null)
			{
				timerList.Remove(invincibleTim);
				invincibleTim = null;
				GameObject.Destroy(m_invincible);
				m_invincible = null;
			}

			if (ciTieTimer != null)
			{
				timerList.Remove(ciTieTimer);
				ciTieTimer = null;
				GameObject.Destroy(m_CiTieTimeObj);
				m_CiTieTimeObj = null;
			}
			this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
			ControllAbsorbCoinManager(stateFlags);
			//开启，开启后通过里面的TIMER进行使用道具时间后状态恢复正常。
			runFasterTim = new Timer(m_runFasterTime); 
			runFasterTim.tick += new Timer.EventHandler(StopRunFaster);
			timerList.Add(runFasterTim);
			runFasterTim.Start();
			CreateSprintEff((int)EFFEntry.HARDER);
		}
		else
		{
			timerList.Remove(runFasterTim);
			runFasterTim = new Timer(m_runFasterTime);
			runFasterTim.tick += new Timer.EventHandler(StopRunFaster);
			timerList.Add(runFasterTim);
			runFasterTim.Start();
		}

		// Called on both paths, so any growth is undone at once.
		SetPlayerSizeNromal();
	}
	/// <summary>
	/// 加速道具失效。
	/// </summary>
	private void StopRunFaster()
	{
		// Flags are rebuilt from remaining timers: growing gives 1 and 2, sprint gives 0 to 2, and
		// invisibility gives 2.
		timerList.Remove(runFasterTim);
		runFasterTim = null;
		bool[] stateFlags = new bool[4];
		if (biggerTim != null)
		{
			stateFlags[1] = true;
			stateFlags[2] = true;
		}
		if (sprintTim != null)
		{
			stateFlags[0] = true;
			stateFlags[1] = true;
			stateFlags[2] = true;
		}
		if (invincibleTim != null)
		{
			stateFlags[2] = true;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);

		GameObject.Destroy(m_RunFaster);
		m_RunFaster = null;

		statControll.HidenStateByIndex();
	}
	/// <summary>
	/// 磁铁道具。
	/// </summary>
	public void CMD_BECOMMCITI()
	{
		// The effect is built first. The magnet cancels sprint and invisibility but leaves growing
		// and run-faster timers running.
		CreatCiTieEff();
		bool[] stateFlags = new bool[4] { false, false, false, true };

		if (sprintTim != null)
		{
			timerList.Remove(sprintTim);
			sprintTim = null;
			GameObject.Destroy(m_Sprint);
			m_Sprint = null;
		}
		if (invincibleTim != null)
		{
			timerList.Remove(invincibleTim);
			invincibleTim = null;
			GameObject.Destroy(m_invincible);
			m_invincible = null;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);
		//开启，开启后通过里面的TIMER进行使用道具时间后状态恢复正常。
		if (ciTieTimer == null)
		{
			ciTieTimer = new Timer(m_CiTieTime);
			ciTieTimer.tick += new Timer.EventHandler(StopCiTieTime);
			timerList.Add(ciTieTimer);
			ciTieTimer.Start();
		}
		else
		{
			timerList.Remove(ciTieTimer);
			ciTieTimer = new Timer(m_CiTieTime); 
			ciTieTimer.tick += new Timer.EventHandler(StopCiTieTime);
			timerList.Add(ciTieTimer);
			ciTieTimer.Start();
		}

		//设置CD.
		StartSkillCDTimer(m_CiTieTime, 1);

		SetPlayerSizeNromal();
	}
	/// <summary>
	/// 磁场失效
	/// </summary>
	private void StopCiTieTime()
	{
		// Flags are rebuilt from what still runs: sprint sets all four and invisibility sets 1 and
		// 2.
		DestoryCiTieEff();
		timerList.Remove(ciTieTimer);
		ciTieTimer = null;
		bool[] stateFlags = new bool[4];
		if (sprintTim != null)
		{
			stateFlags[0] = true;
			stateFlags[1] = true;
			stateFlags[2] = true;
			stateFlags[3] = true;
		}
		if (invincibleTim != null)
		{
			stateFlags[2] = true;
			stateFlags[1] = true;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);

		statControll.HidenStateByIndex();
	}
	/// <summary>
	/// 重生磁场。
	/// </summary>
	public void CMD_GameBECOMMCITI()
	{
		// Magnet granted on revive: a fixed 8 s that cancels every other pickup. Its cooldown is
		// 13 s, and any leftover revive shield object is removed.
		statControll.ShowStateByIndex((int)EStatusIndex.MAGNET, 8);

		EatItemSaveTask((int)EFFEntry.HARDER);
		if (null != m_CiTieTimeObj)
		{
			Destroy(m_CiTieTimeObj);
			m_CiTieTimeObj = null;
		}
		m_CiTieTimeObj = Instantiate(Resources.Load("EFF/2011")) as GameObject;
		m_CiTieTimeObj.transform.parent = this.gameObject.transform.FindChild("PlayerRotation/PlayerMesh").gameObject.transform;
		m_CiTieTimeObj.transform.localPosition = new Vector3(0, 0, -1);
		m_CiTieTimeObj.transform.localScale = Vector3.one;

		bool[] stateFlags = new bool[4] { false, false, false, true };

		if (biggerTim != null)
		{
			timerList.Remove(biggerTim);
			biggerTim = null;
			GameObject.Destroy(m_Bigger);
			m_Bigger = null;
		}
		if (sprintTim != null)
		{
			timerList.Remove(sprintTim);
			sprintTim = null;
			GameObject.Destroy(m_Sprint);
			m_Sprint = null;
		}
		if (invincibleTim != null)
		{
			timerList.Remove(invincibleTim);
			invincibleTim = null;
			GameObject.Destroy(m_invincible);
			m_invincible = null;
		}
		if (runFasterTim != null)
		{
			timerList.Remove(runFasterTim);
			runFasterTim = null;
			GameObject.Destroy(m_RunFaster);
			m_RunFaster = null;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);
		//开启，开启后通过里面的TIMER进行使用道具时间后状态恢复正常。
		if (ciTieTimer == null)
		{
			ciTieTimer = new Timer(8);
			ciTieTimer.tick += new Timer.EventHandler(StopCiTieTime);
			timerList.Add(ciTieTimer);
			ciTieTimer.Start();
		}
		else
		{
			timerList.Remove(ciTieTimer);
			ciTieTimer = new Timer(8);
			ciTieTimer.tick += new Timer.EventHandler(StopCiTieTime);
			timerList.Add(ciTieTimer);
			ciTieTimer.Start();
		}
		//设置CD.
		StartSkillCDTimer(8, 1);

		SetPlayerSizeNromal();
		DestoryInvinceObj();
	}
	/// <summary>
	/// 从重生窗口弹出后，隐藏隐身的对象。
	/// </summary>
	private void DestoryInvinceObj()
    {
		 // Looks up the first ReliveEffControll in the scene, if any, and has it remove its
		 // invisibility object.
		 ReliveEffControll rc = GameObject.FindObjectOfType<ReliveEffControll>();
		 if(null!=rc)
         {
			 rc.DstoryInvinceObj();
         }
    }
	/// <summary>
	/// 隐身道具。
	/// </summary>
	public void CMD_BecomInvincible()
	{
		// The status display uses the DOUBLECOIN slot for this pickup.
		statControll.ShowStateByIndex((int)EStatusIndex.DOUBLECOIN, m_invincibleTime);

		EatItemSaveTask((int)EFFEntry.INVINCIBLE);
		// A fresh pickup cancels sprint and magnet and sets flags 1 and 2. A repeat restarts the
		// full m_invincibleTime.
		if (invincibleTim == null)
		{
			bool[] stateFlags = new bool[4] { false, true, true, false };
			if (sprintTim != null)
			{
				timerList.Remove(sprintTim);
				sprintTim = null;
				GameObject.Destroy(m_Sprint);
				m_Sprint = null;
			}
			if (ciTieTimer != null)
			{
				timerList.Remove(ciTieTimer);
				ciTieTimer = null;
				GameObject.Destroy(m_CiTieTimeObj);
				m_CiTieTimeObj = null;
			}
			this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
			ControllAbsorbCoinManager(stateFlags);
			//开启，开启后通过里面的TIMER进行使用道具时间后状态恢复正常。
			invincibleTim = new Timer(m_invincibleTime); 
			invincibleTim.tick += new Timer.EventHandler(StopInvincible);
			timerList.Add(invincibleTim);
			invincibleTim.Start();
			CreateSprintEff((int)EFFEntry.INVINCIBLE);
		}
		else
		{
			timerList.Remove(invincibleTim);
			invincibleTim = new Timer(m_invincibleTime); 
			invincibleTim.tick += new Timer.EventHandler(StopInvincible);
			timerList.Add(invincibleTim);
			invincibleTim.Start();
		}
		//设置CD.
		StartSkillCDTimer(m_invincibleTime, 2);
		SetPlayerSizeNromal();
		DestoryInvinceObj();
	}
	/// <summary>
	/// 隐身道具失效。
	/// </summary>
	private void StopInvincible()
	{
		// Checks for null because collision handlers also call this, possibly after the timer is
		// already gone.
		if (invincibleTim != null)
		{
			timerList.Remove(invincibleTim);
			invincibleTim = null;
		}
		// Flags are rebuilt: sprint keeps 0 to 2 and magnet keeps 3.
		bool[] stateFlags = new bool[4];
		if (sprintTim != null)
		{
			stateFlags[0] = true;
			stateFlags[1] = true;
			stateFlags[2] = true;
		}
		if (ciTieTimer != null)
		{
			stateFlags[3] = true;
		}
		this.gameObject.SendMessage("UpdatePlayerStateInfo", stateFlags, SendMessageOptions.DontRequireReceiver);
		ControllAbsorbCoinManager(stateFlags);

		GameObject.Destroy(m_invincible);
		m_invincible = null;

		statControll.HidenStateByIndex();
	}

	#endregion
	#region
	private void EatItemSaveTask(int missionIndex)
	{
		if (missionIndex == (int)EFFEntry.MAGNET)
		{
		}
		else if (missionIndex == (int)EFFEntry.HARDER)
		{
			// Magnet pickups and uses are counted for the task by MainApp2 (m_TaskCiTie).
		}
		else if (missionIndex == (int)EFFEntry.DOUBLECOIN)
		{
			// The DOUBLECOIN branch restores the HUD, counts and saves one relive for the task,
			// and clears gamePause so frozen timers run again.
			centerObj.SetActive(true);
			statControll.HidenStateByIndex();
			GameSetting.s_iTaskRelive++;
			GameSetting.SaveTaskRelive();
			ReSumeStateTime();
		}
		else if (missionIndex == (int)EFFEntry.INVINCIBLE)
		{
			Debug.Log("任务记录,任务试用护盾");
		}
	}
	#endregion

	#region 玩家死去后触发BOSS攻击
	/// <summary>
	/// Runs from GameOverAddReowrd. After the continue-run popup is scheduled, it returns early
	/// during a boss fight, after a kill this run or after the boss left. Otherwise the boss drops
	/// from 200 above the player onto them over 1 s.
	/// </summary>
	private void PlayerDeadBossBehindPlayer()
	{
        // The continue-run popup (then the relive popup) is scheduled before the early returns, so it
        // always shows 3 s after death.
        Invoke("ShowMainAppShowContinueRun", 3);
		if (bossExitTim != null)
		{
			return;
		}
		
		if (mainApp.TaskKillBossTime > 0)
		{
			return;
		}

		if (bossHaveRunAway)
		{
			return;
		}

		if (null != guiKe)
		{
			guiKe.transform.parent = null;
			guiKe.transform.position = new Vector3(0, -300, 0);
		}
		eneymObj.SendMessage("SetRunAnimState", SendMessageOptions.DontRequireReceiver);
		eneymObj.transform.localPosition = this.transform.localPosition + new Vector3(0, 200, 0);
        // The mesh is turned to face along the run, and BossBehindPlayer is sent once the 1 s move
        // ends.
        eneymObj.transform.FindChild("longgui").transform.localEulerAngles = new Vector3(0, 90, 0);

		iTween.MoveTo(eneymObj, this.gameObject.transform.localPosition, 1);
		Invoke("BossBehindPlayerC", 1);
	}
    private void BossBehindPlayerC()
    {
        // Lets the enemy's own controller take over after landing.
        eneymObj.SendMessage("BossBehindPlayer", SendMessageOptions.DontRequireReceiver);
    }
    #endregion  玩家死去后触发BOSS攻击

    #region 宝箱产出道具使用
    /// <summary>
    /// 宝箱的个数默认值是-1。
    /// </summary>
    public int GiftItem
    {
        // Read and written by other components; AddGiftItem increases the same backing field.
        get
        {
            return m_GiftItem;
        }
        set
        {
            m_GiftItem = value;
        }
    }
    /// <summary>
	/// 第三步播放特效时调用。
	/// </summary>
    private void AddGiftItem()
    {
		// Each call adds one box and sends the new total to the map. The map object is looked up
		// once and cached.
		m_GiftItem++;

		if (null == mapContian)
		{
            mapContian = GameObject.Find("MapContian");
		}

		mapContian.SendMessage("setGainGiftBox", m_GiftItem, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
    #region 改变BOSS战的类型具体根据当前项设置ͣ
    /// <summary>
    /// Selects the x distance ahead of the player where a thrown item lands: 250 for Near, 405 for
    /// Middle and about 585 for Far.
    /// </summary>
    private enum BossItemModle
    {
        Near,
        Middle,
        Far
    }
    #endregion
}
