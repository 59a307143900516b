/*
 * Drives the chasing enemy and boss attached to this object. Start looks up the player, its
 * InGameScript and ControllerScript, the sound manager and the Animator on the "longgui" child.
 * Each Update, unless the game is paused or bossLeave is set, it does one of two things: in boss
 * mode it keeps the boss level with the player, and otherwise it slides the enemy in behind the
 * player and back out, then parks it. The remaining public methods flip Animator bools, several
 * paired with Invoke to clear a bool a fraction of a second later.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyController : MonoBehaviour
{
	private Transform tEnemy;

	private Transform tPlayer;

	private int iPlayerType = 1;

	private float fDeathRotation;

	private float fCosLerp;

	private InGameScript hInGameScript;

	private ControllerScript hControllerScript;
	
	private SoundManager hSoundManager;

	private float fEnemyPosition = 20f;

	private float fEnemyPositionX = -5;

	private float fEnemyPositionY;

	private float fStumbleStartTime;

	private float fChaseTime = 5;
	
	private Boolean isBossModle;
	
	
	public Animator aEnemyMecAnim;
	
	private int beAttackTimes;

	/// <summary>
	/// While true, Update returns before moving the enemy. It is set by BossBehindPlayer (through
	/// CControlEnemy), by BossTimeToLeave and by the end of the normal chase, and cleared by
	/// EnterBossModle and JsControlEnemy.
	/// </summary>
	private Boolean bossLeave;
	
	
	/// <summary>
	/// State of the non-boss chase. Negative values shrink the lag behind the player, values
	/// between 0 and 20 widen it again, and anything else ends the chase. At -20 the enemy sits 35
	/// units behind the player on x.
	/// </summary>
	private float fBehindPlayerDisNormalRatio = -20f;
	private float fBehindPlayerDisInAirRatio = 8f;
	
	public float zSpeed = 15;

	public void Start ()
	{
		tPlayer = GameObject.Find ("Player").transform;
		tEnemy = transform;
		hInGameScript = GameObject.Find ("Player").GetComponent (typeof(InGameScript)) as InGameScript;
		hControllerScript = GameObject.Find ("Player").GetComponent (typeof(ControllerScript)) as ControllerScript;
		hSoundManager = GameObject.Find ("SoundManager").GetComponent (typeof(SoundManager)) as SoundManager;
		aEnemyMecAnim = (transform.FindChild ("longgui")).gameObject.GetComponent (typeof(Animator)) as Animator;
		isBossModle = false;
		bossLeave = false;
	}
	
	public void ControllAnimSpeed (Boolean isStop)
	{
		if (isStop) {
			aEnemyMecAnim.speed = 0;
		} else {
			aEnemyMecAnim.speed = 1;
		}
	}
	
	public void launchEnemy ()
	{
		if (isBossModle) {
			aEnemyMecAnim.SetBool ("Fly", true);
			aEnemyMecAnim.SetBool ("Run", false);
		} else {
			aEnemyMecAnim.SetBool ("Fly", false);
			aEnemyMecAnim.SetBool ("Run", true);
		}
		// iPlayerType is the value saved when the boss last picked up the player, so launching
		// clears that same PickUp flag.
		aEnemyMecAnim.SetBool ("PickUp" + iPlayerType, false);
	}
	
	public void EnterBossModle ()
	{
		bossLeave = false;
		isBossModle = true;
	}
	
	/// <summary>
	/// Raises Throw or Attack as a short pulse, because CloseThrowItemAnim clears both bools 0.2 s
	/// later.
	/// </summary>
	public void BossThrowItem (Boolean isThrow)
	{
		if (isThrow)
			aEnemyMecAnim.SetBool ("Throw", true);
		else
			aEnemyMecAnim.SetBool ("Attack", true);
		this.Invoke ("CloseThrowItemAnim", 0.2f);
	}
	
	public void SetRunAnimState ()
	{
		aEnemyMecAnim.SetBool ("Fly", true);
		aEnemyMecAnim.SetBool ("Laugh", false);
		aEnemyMecAnim.SetBool ("Run", false);
	}
	
	public void CloseThrowItemAnim ()
	{
		aEnemyMecAnim.SetBool ("Throw", false);
		aEnemyMecAnim.SetBool ("Attack", false);
	}
	
	public void ContinueFly ()
	{
		aEnemyMecAnim.SetBool ("Laugh", false);
	}
	
	public void BossBeAttack ()
	{  
        this.Invoke ("PlayBossBeAttackAnim", 0.15f);
	}
	
	public void PlayBossBeAttackAnim ()
	{
		aEnemyMecAnim.SetBool ("BeAttack", true);
		this.Invoke ("PlayBossNotBeAttackAnim", 0.2f);
		hSoundManager.PlayBossBeAttack ();
	}
	
	public void PlayBossNotBeAttackAnim ()
	{	  
		aEnemyMecAnim.SetBool ("BeAttack", false);
	}
	
	/// <summary>
	/// Sets bossLeave first so Update stops moving the enemy during the pick-up. It then zeroes the
	/// rotation and tells the player controller it was caught, before raising the PickUp bool for
	/// that player type.
	/// </summary>
	public void  BossBehindPlayer ()
	{
        //锁定position
        CControlEnemy ();
        //锁定后面的动画
		aEnemyMecAnim.SetBool ("Fly", false);
		aEnemyMecAnim.SetBool ("Run", false);
		transform.localEulerAngles = Vector3.zero;
		hControllerScript.PlayerPickedUpByEnemy ();
		iPlayerType = hControllerScript.playerType;
		aEnemyMecAnim.SetBool ("PickUp" + hControllerScript.playerType, true);
	}
	
	public void ControllBossPosY ()
	{
		if (!isBossModle) {
			tEnemy.position = tEnemy.position = new Vector3 (tEnemy.position.x, -200, tEnemy.position.z);
		}
	}
	
	public void BossTimeToLeave ()
	{
		bossLeave = true;
		aEnemyMecAnim.SetBool ("Throw", false);
		aEnemyMecAnim.SetBool ("Laugh", true);
	}
	
	public void BossLaugh ()
	{
		aEnemyMecAnim.SetBool ("Fly", false);
		aEnemyMecAnim.SetBool ("Laugh", true);
	}

	public void  BossRunToFly ()
	{
		aEnemyMecAnim.SetBool ("Run", false);
		aEnemyMecAnim.SetBool ("Fly", true);
	}
	
	public void CControlEnemy ()
	{
		bossLeave = true;
	}
	
	public void JsControlEnemy ()
	{
		bossLeave = false;
	}
	
	/// <summary>
	/// Keeps the boss tracking the player on local z. Once the player is beyond -10 or 10, the boss
	/// steps toward that side until it reaches -30 or 30. Otherwise it steps toward 0 and flips
	/// direction around it. Each step is zSpeed * deltaTime, so at 15 and a 0.02 s frame it is 0.3.
	/// </summary>
	public void ControlBossModlePosZ ()
	{
		//根绝player 锁 position z
		if (tPlayer.localPosition.z < -10f && tEnemy.localPosition.z > -30f) {
			tEnemy.localPosition = new Vector3 (tEnemy.localPosition.x, tEnemy.localPosition.y, tEnemy.localPosition.z - zSpeed * Time.deltaTime);
		} else if (tPlayer.localPosition.z > 10f && tEnemy.localPosition.z < 30f) {
			tEnemy.localPosition = new Vector3 (tEnemy.localPosition.x, tEnemy.localPosition.y, tEnemy.localPosition.z + zSpeed * Time.deltaTime);
		} else {
			if (tEnemy.localPosition.z < 0) {
				tEnemy.localPosition = new Vector3 (tEnemy.localPosition.x, tEnemy.localPosition.y, tEnemy.localPosition.z + zSpeed * Time.deltaTime);
			} else {
				tEnemy.localPosition = new Vector3 (tEnemy.localPosition.x, tEnemy.localPosition.y, tEnemy.localPosition.z - zSpeed * Time.deltaTime);
			}
		}
		
		// Lerp at 0.25 between px and px + 1000 is px + 250, so with the player at x 40 the boss
		// sits at x 290.
		tEnemy.localPosition = new Vector3 (Mathf.Lerp (tPlayer.localPosition.x, tPlayer.localPosition.x + 1000, 0.25f), tEnemy.localPosition.y, tEnemy.localPosition.z);
		
		
	}
	
	public void Update ()
	{
		if (hInGameScript.isGamePaused () == true)
			return;
		if (bossLeave)
			return;
		// Every fifth frame ContinueFly clears Laugh, so a laugh started by BossLaugh ends on its
		// own.
		if (isBossModle) {
			if (Time.frameCount % 5 == 0)
				ContinueFly ();
			ControlBossModlePosZ ();
			return;
		}
		// Traced from -20: the enemy starts at player.x - 35 and closes in by 0.15 per frame.
		// After about 134 frames the ratio passes 0, and the next branch widens the gap by 0.4 per
		// frame until it reaches 20 after about 50 more frames. The z position copies the player's
		// each frame.
		if (fBehindPlayerDisNormalRatio < 0) {
			tEnemy.position = new Vector3 (tPlayer.position.x - 15 + fBehindPlayerDisNormalRatio, tEnemy.position.y, tEnemy.position.z);
			fBehindPlayerDisNormalRatio += 0.15f;
			tEnemy.position = new Vector3 (tEnemy.position.x, tEnemy.position.y, tPlayer.position.z);
		} else if (fBehindPlayerDisNormalRatio > 0 && fBehindPlayerDisNormalRatio < 20) {
			tEnemy.position = new Vector3 (tPlayer.position.x - 15 - fBehindPlayerDisNormalRatio, tEnemy.position.y, tEnemy.position.z);
			fBehindPlayerDisNormalRatio += 0.4f;
			tEnemy.position = new Vector3 (tEnemy.position.x, tEnemy.position.y, tPlayer.position.z);
		} else {
			tEnemy.position = new Vector3 (tEnemy.position.x, -500, tEnemy.position.z); 
			bossLeave = true;
		}
	}
}
