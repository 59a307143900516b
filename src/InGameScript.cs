/*
 * Holds the run's game state on the player object. Pause, menu and death phases are integer flags
 * that Update advances one step per frame, while bGamePaused gates scoring and is read by other
 * scripts through isGamePaused. While the game is unpaused, every second frame starts a coroutine
 * that turns ControllerScript mileage into level score and sends coins, score and special units by
 * SendMessage. The public methods are the entry points for pausing, resuming, reviving, collisions
 * and boss events.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class InGameScript : MonoBehaviour
{
	/// <summary>
	/// Only ever 100 or 0 here: collidedWithObstacle zeroes it, Start and TimeToRun restore it, and
	/// isEnergyZero reports it.
	/// </summary>
	private int CurrentEnergy = 100;

	private int iLevelScore;

	public ControllerScript hControllerScript;

	public SoundManager hSoundManager;

	private PowerupsMainController hPowerupsMainController;

	/// <summary>
	/// 0 means idle. pauseGame or CcallPauseGame set 1, and Update then freezes the player Animator
	/// and moves to 2. processClicksPauseMenu(Resume) sets 3, which Update turns into an unpaused
	/// game before returning to 0.
	/// </summary>
	private int iPauseStatus;

	private int iDeathStatus;

	private int iMenuStatus;

	private int[] scorAndDis;

	private Boolean bGamePaused;
	
	//Boss 
	
	private Boolean isBossModle;

	private Boolean bossIsExit;

	private int curBossType;
	
	private float fPreviousDistance;
	
	private float fCurrentDistance;

	private float fCurrentTime;

	private float fPreviousTime;
	
	public void Start ()
	{
		Application.targetFrameRate = 50;
		RenderSettings.fog = true;
		hSoundManager = GameObject.Find ("SoundManager").GetComponent (typeof(SoundManager)) as SoundManager;
		hControllerScript = GetComponent (typeof(ControllerScript)) as ControllerScript;
		hPowerupsMainController = GetComponent (typeof(PowerupsMainController)) as PowerupsMainController;
		CurrentEnergy = 100;
		iPauseStatus = 0;
		iMenuStatus = 1;
		bGamePaused = true;
		scorAndDis = new int[0];
		scorAndDis = new int[3];
		fCurrentTime = Time.time;
		fPreviousTime = Time.time;
		fPreviousDistance = 0;
		fCurrentDistance = 0;
		fCurrentTime = 0;
		fPreviousTime = 0;
	}
	
	public void UpdateSocreAndDisInfo ()
	{
		scorAndDis [0] = hPowerupsMainController.iCurrencyUnits;
		
		scorAndDis [1] = iLevelScore; 
		scorAndDis [2] = hPowerupsMainController.specialUnit;
		
		if (Time.frameCount % 2 == 0)
			gameObject.SendMessage ("ReceiveScoreAndDis", scorAndDis, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Passing false ends a boss phase: it bumps curBossType and clears isBossModle.
	/// </summary>
	public void EnableBossModle (bool isEnter)
	{
		bossIsExit = isEnter;
		if (!bossIsExit) {
			curBossType++;
			isBossModle = false;
		}
	}
	
	public void Update ()
	{
		//进入菜单模式
		if (iMenuStatus == 0) {
		} else if (iMenuStatus == 1) {
			bGamePaused = true;
			iMenuStatus = 2;
		}
		
		//暂停状态
		if (iPauseStatus == 0) {
		} else if (iPauseStatus == 1) {
			//暂停player
			//由暂停菜单调用CcallPauseGame 设置bGamePaused = true;
			hControllerScript.aPlayerMecAnim.speed = 0;  
			iPauseStatus = 2;
		} else if (iPauseStatus == 3) {
			hControllerScript.aPlayerMecAnim.speed = 1;
			gameObject.SendMessage ("ReSumeStateTime", SendMessageOptions.DontRequireReceiver);
			//需要恢复游戏到正常模式
			bGamePaused = false;
			iPauseStatus = 0;
		}
		//死亡状态
		if (iDeathStatus == 0) {
		} else if (iDeathStatus == 1) {
			iDeathStatus = 2;
		} else if (iDeathStatus == 2) {
			iDeathStatus = 0;
		}

		//如果游戏状态不是 开始状态 那么 分数和距离就不能在增加了
		if (bGamePaused)
			return;
		if (Time.frameCount % 2 == 0)
			StartCoroutine (UpdateHUDStats ());

	}
	
	private IEnumerator UpdateHUDStats ()
	{    
		yield return new WaitForEndOfFrame();
		// Score lags one sampling window, because the delta between the two previous samples is
		// added before a new sample is taken. For example, previous 100 and current 104.6 add 4
		// (the cast drops the fraction), and then 104.6 becomes previous. Windows shorter than 0.1
		// s only refresh the current sample.
		if (fCurrentTime - fPreviousTime >= 0.1f) {
			incrementLevelScore ((int)(fCurrentDistance - fPreviousDistance));
			fPreviousDistance = fCurrentDistance;
			fCurrentDistance = hControllerScript.getCurrentMileage ();
			fPreviousTime = fCurrentTime;
			fCurrentTime = Time.time;
		} else {
			fCurrentDistance = hControllerScript.getCurrentMileage ();
			fCurrentTime = Time.time;
		}
		
		UpdateSocreAndDisInfo ();
	}
	
	/// <summary>
	/// Unlike CcallPauseGame, this also freezes the enemy Animator and stops all sounds. Both leave
	/// freezing the player Animator to Update.
	/// </summary>
	public void pauseGame ()
	{
		bGamePaused = true;
		iPauseStatus = 1;
		hControllerScript.hEnemyController.ControllAnimSpeed (true);
		hSoundManager.stopAllSounds ();
	}
	
	public void CcallPauseGame ()
	{
		bGamePaused = true;
		iPauseStatus = 1;
	}
	
	//Js --> Cs
	public void InGameJumpIntoNextType (int type)
	{
		//进入飞渡，出飞渡，进入地铁
		if (type == 1) {
			GameObject.Find ("UI Root").SendMessage ("ShowShireSpr", SendMessageOptions.DontRequireReceiver);
		} else if (type == 2) {
			GameObject.Find ("UI Root").SendMessage ("ShowShireSpr", SendMessageOptions.DontRequireReceiver);
		} else if (type == 3) {
			//进入地铁
		}
	}

	public void ColliderBossItem (int itemType)
	{
		if (itemType == 1) {
			gameObject.SendMessage ("CMD_ColliderBossAddGold");
		}
	}
	
	public void launchGame ()
	{
		iMenuStatus = 0;
		bGamePaused = false;
		hControllerScript.launchGame ();
	}
	
	public void setupDeathMenu ()
	{
		bGamePaused = true;
		iDeathStatus = 1;
	}
	
	//使用水晶复活
	public void UseCrystralRelive ()
	{
		hControllerScript.swipeLogic.IgnoreUseItemJs ();
		hControllerScript.tPlayerRotation.localPosition = new Vector3 (0, 0, 0);
		hControllerScript.PlayReRunAnim ();
		Invoke ("TimeToRun", 1.0f);
	}
	
	public void InviceObj ()
	{
		hControllerScript.hPlayerFrontColliderScript.activateCollider ();
	}

	/// <summary>
	/// Ends the revive started by UseCrystralRelive. deactivateCollider makes obstacle hits
	/// non-lethal, the game is unpaused with full energy, and Resume lets Update restore the player
	/// Animator. InviceObj makes hits lethal again 5 s later.
	/// </summary>
	public void TimeToRun ()
	{
		hControllerScript.hPlayerFrontColliderScript.deactivateCollider ();
		bGamePaused = false;
		iMenuStatus = 0;
		iPauseStatus = 0;
		CurrentEnergy = 100;
		processClicksPauseMenu (PauseMenuEvents.Resume);
		hControllerScript.TimeToRun ();
		gameObject.SendMessage ("EatItemSaveTask", 3, SendMessageOptions.DontRequireReceiver);
		//从当前开始复写记录
		hControllerScript.ShowInvincibleEff ();
		Invoke ("InviceObj", 5f);
	}
	
	/// <summary>
	/// MainMenu reloads scene 0 at once. Resume only sets the flag, so the game restarts on the
	/// next Update.
	/// </summary>
	public void processClicksPauseMenu (PauseMenuEvents index)
	{
		if (index == PauseMenuEvents.MainMenu) {
			Application.LoadLevel (0);
		} else if (index == PauseMenuEvents.Resume) {
			iPauseStatus = 3;
		}
	}
	
	//玩家碰到工作障碍物
	public void collidedWithObstacle ()
	{
		CurrentEnergy = 0;
	}
	
	/// <summary>
	/// Outside the editor, this reports pause and resume to the current Android activity and
	/// disposes both Java handles. When an unpaused game resumes, it asks the UI to show the pause
	/// menu.
	/// </summary>
	public void OnApplicationPause (bool pause)
	{
		if (!Application.isEditor) {
			if (pause) {
				AndroidJavaObject unity = new AndroidJavaObject ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); ;
				// call some method
				activity.Call ("onGamePause");
				activity.Dispose ();
				unity.Dispose ();
			} else {
				AndroidJavaObject unity = new AndroidJavaObject ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); ;
				// call some other method
				activity.Call ("onGameResume");
				activity.Dispose ();
				unity.Dispose ();
			}
			if (!bGamePaused && !pause) {   
				GameObject.Find ("UI Root").SendMessage ("ShowPauseMenu", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public Boolean isGamePaused ()
	{
		return bGamePaused;
	}
	
	public void incrementLevelScore (int iValue)
	{
		iLevelScore += iValue;
	}
	
	public bool isEnergyZero ()
	{
		return CurrentEnergy <= 0;
	}
}
