/*
 * Runs the player of a lane-based runner. Swipes arrive through SwipControl, which only sets flags
 * and a lane index; Update then consumes them each frame and, while movement is enabled, advances
 * the player along a path supplied by MapPrefabsData. Each frame also sets the lateral lane
 * offset, finds the ground height with a downward ray, applies jump or dive motion, and moves the
 * blob shadow and front collider after the body. The player state is a group of booleans shared by
 * these methods, and Animator bools are switched on and off to match it. Start must run first, and
 * aPlayerMecAnim must be set, for example by InitCactorType, before Update runs.
 */
using UnityEngine;

[System.Serializable]
public class ControllerScript : MonoBehaviour
{
	public ParticleSystem[] sruondEff;
	private Transform tPlayer;
	public Transform tPlayerRotation;
	public Animator aPlayerMecAnim;
	private GameObject aPlayerMecAnimObj;
	private Transform tFrontCollider;
	/// <summary>
	/// The front collider's scale as Start finds it; duckPlayer halves it and SwipeMovementControl
	/// restores it.
	/// </summary>
	private Vector3 v3BNCDefaultScale;
	private float tCurrentAngle;
	private float fJumpForwardFactor;
	private float fCurrentUpwardVelocity;
	/// <summary>
	/// World-space height used while jumping or diving; outside those states SetTransform puts the
	/// body at fContactPointY + 0.6 instead.
	/// </summary>
	private float fCurrentHeight;
	/// <summary>
	/// Height of the highest ground hit under the player this frame, or 17 when no ground hit
	/// reaches height 10.
	/// </summary>
	private float fContactPointY;
	public bool bInAir;
	private bool bJumpFlag;
	private bool bInJump;
	private bool bDiveFlag;
	private bool bExecuteLand;
	private bool bInDuck;
	private float fForwardAccleration;
	private Transform tBlobShadowPlane;
	private Vector3 CurrentDirection;
	private InGameScript hInGameScript;
	public SoundManager hSoundManager;
	private CameraController hCameraController;
	public EnemyController hEnemyController;
	public PlayerFrontColliderScript hPlayerFrontColliderScript;
	private MapPrefabsData hMapPrefabsData;
	private RaycastHit hitInfo;
	private Vector3 v3GroundNormal;
	private float fHorizontalDistance;
	/// <summary>
	/// Path distance added on each Update, not per second, so the distance covered in a second
	/// grows with the frame rate.
	/// </summary>
	private float fCurrentForwardSpeed;
	private float fCurrentDistance;
	private float fCurrentMileage;
	/// <summary>
	/// Whole-second Time.time at which the death animation began; 0 means no death sequence is
	/// running.
	/// </summary>
	private int iDeathAnimStartTime;
	private int iDeathAnimEndTime;
	private bool JumpAnimationFirstTime;
	public SwipeControls swipeLogic;
	/// <summary>
	/// Target lane: -1, 0 or 1. SwipControl changes it, and calculateHorizontalPosition moves
	/// fCurrentStrafePosition toward it over several frames.
	/// </summary>
	private int iLanePosition;
	public bool bControlsEnabled;
	private bool bLaunchGameStartMove;
	private bool isNewPlayer;
	private bool isNewPlayControll;
	/// <summary>
	/// Tutorial step, starting at -1 and raised by one per NewPlayerControll call; SwipControl
	/// accepts a jump at 1 or 5, a duck at 2, left at 3 and right at 4.
	/// </summary>
	private int newPlayGridType;
	private float fStartingWalkSpeed;
	private float fEndingWalkSpeed;
	private float fCurrentWalkSpeed;
	private Vector3 NextPointVector3;
	private Vector3 CurPointVector3;
	private float fJumpPush;
	/// <summary>
	/// Distance along the current map's path; ChangMapResetPos moves it into fScoreDistanceOnPath
	/// and sets it back to 0.
	/// </summary>
	private float fCurrentDistanceOnPath;
	private float fScoreDistanceOnPath;
	private GameObject hMainApp;
	private bool bIsShowHarderTips;
	public GameObject mIsShowHarderObj;
	private int iTaskDiveTimes;
	private int iTaskJumpTimes;
	private int iChallengeJumpTimes;
	public int playerType;
	private int[] m_JumpDiveArray;
	public bool startNewGrid;
	private float fCurAngel;
	public float tempY;
	private RaycastHit[] hitArr;
	/// <summary>
	/// Current lateral offset in lane units, kept within -1.6 to 1.6; multiplied by -25 it gives
	/// the world offset of up to 40.
	/// </summary>
	private float fCurrentStrafePosition;
	private float fSpeedMultiplier;
	/// <summary>
	/// Progress of the current lane change, from -0.2 up to changLineTime (0.2); it shapes the
	/// per-frame strafe step in ControlChangeLineSpeed.
	/// </summary>
	private float fChangeLineCount;
	/// <summary>
	/// Lane target of the previous frame, compared with the new target to detect a fresh lane
	/// change.
	/// </summary>
	private int beforeChangeLine;
	private float changLineTime;
	
	public ControllerScript() 
	{
		fCurrentForwardSpeed = 0.5f;
		iDeathAnimEndTime = 3;
		JumpAnimationFirstTime = true;
		newPlayGridType = -1;
		fStartingWalkSpeed = 180;
		fEndingWalkSpeed = 280;
		fJumpPush = 185;
		playerType = 1;
		fChangeLineCount = -0.25f;
		changLineTime = 0.2f;
	}
	
	/// <summary>
	/// Downward acceleration for jumps, taken from the vertical velocity each frame in
	/// setCurrentJumpHeight.
	/// </summary>
	private int getAccleration()
	{
		return 500;
	}
	
	public virtual void Start()
	{
		// Finds its collaborators by scene object name, so each named object has to exist when
		// Start runs.
		hPlayerFrontColliderScript = GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScript)) as PlayerFrontColliderScript;
		hSoundManager = GameObject.Find("SoundManager").GetComponent(typeof(SoundManager)) as SoundManager;
		hInGameScript = GetComponent(typeof(InGameScript)) as InGameScript;
		hEnemyController = GameObject.Find("Enemy").GetComponent(typeof(EnemyController)) as EnemyController;
		hMapPrefabsData = GameObject.Find("MapContian").GetComponent(typeof(MapPrefabsData)) as MapPrefabsData;
		hMainApp = GameObject.Find("UI Root");
		hCameraController = Camera.main.gameObject.GetComponent(typeof(CameraController)) as CameraController;
		swipeLogic = transform.GetComponent(typeof(SwipeControls)) as SwipeControls;
		tPlayer = transform;
		// Holds the player still and puts it at 0.6 above the contact height; launchGame or
		// TimeToRun starts movement later.
		PlayerStartMove(false);
		tPlayerRotation = transform.Find("PlayerRotation");
		tBlobShadowPlane = transform.Find("BlobShadowPlane");
		tFrontCollider = GameObject.Find("PlayerFrontCollider").transform;
		v3BNCDefaultScale = tFrontCollider.localScale;
		bInAir = false;
		// Path distance and the next path point both begin at 100, so the first PosAngleofVector
		// call has a matching previous point.
		fCurrentDistanceOnPath = 100;
		fScoreDistanceOnPath = 0;
		fCurrentDistance = 0;
		fCurrentMileage = 0;
		tCurrentAngle = 0;
		iDeathAnimStartTime = 0;
		bJumpFlag = false;
		bInJump = false;
		fCurrentUpwardVelocity = 0;
		fCurrentHeight = 0;
		iLanePosition = 0;
		fCurrentWalkSpeed = fStartingWalkSpeed;
		bIsShowHarderTips = true;
		bControlsEnabled = false;
		// Tutorial swipes are taken once the first tutorial grid shows (GetStartNewGrid). Controls
		// turn on after 2.5 s unless this is a new player.
		Invoke("GetStartPlay", 2.5f);
		m_JumpDiveArray = new int[0];
		m_JumpDiveArray = new int[3];
		NextPointVector3 = new Vector3(100, 0, 0);
		CurPointVector3 = new Vector3(100, 0, 0);
	}
	
	/// <summary>
	/// Raises the speed that NormalSprintSpeed restores to 200 and sets the current target speed to
	/// 130.
	/// </summary>
	public virtual void NotNewPlayerRunFaster()
	{
		fStartingWalkSpeed = 200;
		fCurrentWalkSpeed = 130;
	}
	
	public virtual void ShowInvincibleEff()
	{
		// Spawns the effect as a child of PlayerRotation so it follows the player's turns.
		GameObject eff = Instantiate(Resources.Load("EFF/20005")) as GameObject;
		eff.transform.parent = tPlayerRotation;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Each call moves the tutorial to the next step in newPlayGridType.
	/// </summary>
	public virtual void NewPlayerControll(bool isNewPlay)
	{
		isNewPlayer = isNewPlay;
		newPlayGridType++;
	}
	
	/// <summary>
	/// Passing false disables controls, keeps tutorial mode on and sets the tutorial step to 1, the
	/// jump step; passing true ends tutorial mode with controls enabled.
	/// </summary>
	public virtual void DisNewPlayerControll(bool enableControls)
	{
		bControlsEnabled = enableControls;
		isNewPlayer = !enableControls;
		if (!enableControls)
		{
			newPlayGridType = 1;
		}
	}
	
	/// <summary>
	/// While this flag is true, SwipControl takes the tutorial branch only, and normal jumps, ducks
	/// and lane changes are ignored.
	/// </summary>
	public virtual void ControllNewPlaySwip(bool isnew)
	{
		isNewPlayControll = isnew;
		if (isNewPlayControll)
		{
			swipeLogic.NewPlayGideControll();
		}
	}
	
	/// <summary>
	/// Saves the current walk speed so that NormalSprintSpeed can return to it, then targets 300
	/// and plays the animation 15% faster.
	/// </summary>
	public virtual void StartRunFaster()
	{
		fStartingWalkSpeed = fCurrentWalkSpeed;
		fCurrentWalkSpeed = 300.0f;
		aPlayerMecAnim.speed = 1.15f;
	}
	
	public virtual void NormalSprintSpeed()
	{
		fCurrentWalkSpeed = fStartingWalkSpeed;
		aPlayerMecAnim.speed = 1;
	}
	
	/// <summary>
	/// Expects at least two entries: the first is the player type and both build the resource path;
	/// with 2 and 3 that path is "ACTOR/2_3_1".
	/// </summary>
	public virtual void InitCactorType(int[] cactorType)
	{
		// Replacing an existing model also schedules CactorFindLight a second later, which sends a
		// light lookup and calls the crystal revive.
		if (null != aPlayerMecAnimObj)
		{
			Destroy(aPlayerMecAnimObj);
			aPlayerMecAnimObj = null;
			Invoke("CactorFindLight", 1);
		}
		playerType = cactorType[0];
		string localPath = "ACTOR/" + cactorType[0] + "_" + cactorType[1] + "_1";
		aPlayerMecAnimObj = Instantiate(Resources.Load(localPath)) as GameObject;
		aPlayerMecAnimObj.transform.parent = transform.Find("PlayerRotation/PlayerMesh");
		aPlayerMecAnimObj.transform.localScale = Vector3.one;
		aPlayerMecAnimObj.transform.name = "Prisoner(MecAnim)";
		aPlayerMecAnimObj.transform.localPosition = new Vector3(0, 0, 0);
		aPlayerMecAnimObj.transform.localEulerAngles = new Vector3(0, 90, 0);
		aPlayerMecAnim = aPlayerMecAnimObj.GetComponent(typeof(Animator)) as Animator;
		// Moves the player back to the path's starting point at x = 100.
		transform.position = new Vector3(100, 0, 0);
	}
	
	public virtual void CactorFindLight()
	{
		gameObject.SendMessage("ContinueRunFindPlayerLight", SendMessageOptions.DontRequireReceiver);
		hInGameScript.UseCrystralRelive();
	}
	
	public virtual void PlayerPickedUpByEnemy()
	{
		aPlayerMecAnim.SetBool("PickUp", true);
	}
	
	public virtual void launchGame()
	{
		hEnemyController.launchEnemy();
		aPlayerMecAnim.SetBool("PickUp", false);
		aPlayerMecAnim.SetBool("RunAnim", true);
		PlayerStartMove(true);
	}
	
	public virtual void PlayerStartMove(bool start)
	{
		bLaunchGameStartMove = start;
		if (!bLaunchGameStartMove)
		{
			Vector3 tempAnimPos = tPlayer.position;
			tempAnimPos.y = fContactPointY + 0.6f;
			tPlayer.position = tempAnimPos;
		}
	}
	
	/// <summary>
	/// Clears all movement flags, then shows the Idel2 animation for 0.3 s before PlayerStopIdelRun
	/// turns it off.
	/// </summary>
	public virtual void PlayReRunAnim()
	{
		PlayerDeadClearState();
		aPlayerMecAnim.SetBool("PickUp", false);
		aPlayerMecAnim.SetBool("JumpAnim", false);
		aPlayerMecAnim.SetBool("DeathToIdle", false);
		aPlayerMecAnim.SetBool("DuckAnim", false);
		aPlayerMecAnim.SetBool("Idel2", true);
		Invoke("PlayerStopIdelRun", 0.3f);
	}
	
	public virtual void PlayerDeadClearState()
	{
		bInAir = false;
		bJumpFlag = false;
		bInJump = false;
		bDiveFlag = false;
		bInDuck = false;
	}
	
	public virtual void PlayerStopIdelRun()
	{
		aPlayerMecAnim.SetBool("Idel2", false);
	}
	
	/// <summary>
	/// Ends a death or pickup state: turns the run animation back on and the death animations off,
	/// clears the death timer, relaunches the enemy, releases the camera and enables movement and
	/// controls.
	/// </summary>
	public virtual void TimeToRun()
	{
		aPlayerMecAnim.SetBool("JumpAnim", false);
		aPlayerMecAnim.SetBool("DeathAnim", false);
		aPlayerMecAnim.SetBool("DeathToIdle", false);
		aPlayerMecAnim.SetBool("PickUp", false);
		aPlayerMecAnim.SetBool("RunAnim", true);
		iDeathAnimStartTime = 0;
		hEnemyController.launchEnemy();
		hCameraController.PlayerDeadCamerHold(false);
		PlayerStartMove(true);
		bControlsEnabled = true;
	}
	
	public virtual void SetSlidFalse()
	{
		aPlayerMecAnim.SetBool("DuckAnim", false);
	}
	
	public virtual void GetStartNewGrid()
	{
		startNewGrid = true;
	}
	
	/// <summary>
	/// Called by the Invoke in Start; a new player stays without controls until
	/// DisNewPlayerControll or TimeToRun turns them on.
	/// </summary>
	public virtual void GetStartPlay()
	{
		if (!isNewPlayer)
		{
			bControlsEnabled = true;
		}
	}
	
	public virtual void Update()
	{
		// While paused, nothing moves and no queued jump is started.
		if (hInGameScript.isGamePaused())
		{
			return;
		}
		// With no energy left, DeathScene runs every frame. Once it returns true, nothing else in
		// Update runs in that frame.
		if (hInGameScript.isEnergyZero() && DeathScene())
		{
			return;
		}
		if (bControlsEnabled)
		{
			SwipeMovementControl();
		}
		// Movement, shadow and collider follow in this order because setShadow reads the contact
		// height and ground normal that SetTransform has just set.
		if (bLaunchGameStartMove)
		{
			setForwardSpeed();
			SetTransform();
			setShadow();
		}
		// On the first grounded frame after a jump, the one-time jump animation trigger is armed
		// again.
		if (!bInAir)
		{
			if (bExecuteLand)
			{
				bExecuteLand = false;
				JumpAnimationFirstTime = true;
			}
		}
		else if (JumpAnimationFirstTime && bInJump)
		{
			JumpAnimationFirstTime = false;
			bInDuck = false;
			aPlayerMecAnim.SetBool("RunAnim", false);
			aPlayerMecAnim.SetBool("JumpAnim", true);
			hSoundManager.playSound(CharacterSounds.JumpLand);
		}
		// A jump queued by SwipControl starts here, at the end of Update, so the first jump height
		// step is in the next frame's SetTransform, starting from the current body height.
		if (bJumpFlag)
		{
			bJumpFlag = false;
			bExecuteLand = true;
			bInJump = true;
			bInAir = true;
			this.aPlayerMecAnim.SetBool("RunAnim", false);
			this.aPlayerMecAnim.SetBool("DuckAnim", false);
			fCurrentUpwardVelocity = fJumpPush;
			fCurrentHeight = tPlayer.position.y;
		}
	}
	
	/// <summary>
	/// Raises the speed only while it is below 280, so one step can overshoot; from 275, a step of
	/// 10 gives 285. The restore speed follows as well.
	/// </summary>
	public virtual void ControllRunSpeed(float speedStep)
	{
		if (fCurrentWalkSpeed < fEndingWalkSpeed)
		{
			fCurrentWalkSpeed += speedStep;
			fStartingWalkSpeed = fCurrentWalkSpeed;
		}
	}
	
	/// <summary>
	/// Shows the tip for 2.5 s, then HidenHarderTip hides it and another tip can be shown 5 s after
	/// that.
	/// </summary>
	public virtual void ShowHarderTip()
	{
		if (!bIsShowHarderTips)
		{
			bIsShowHarderTips = true;
			mIsShowHarderObj.SetActive(true);
			Invoke("HidenHarderTip", 2.5f);
		}
	}
	
	private void setShadow()
	{
		// Tilts the shadow to the ground normal and sets it 0.7 above the contact height, just
		// above the body's 0.6.
		tBlobShadowPlane.up = v3GroundNormal;
		Vector3 tempShawdPos = tBlobShadowPlane.position;
		tempShawdPos.y = fContactPointY + 0.7f;
		tBlobShadowPlane.position = tempShawdPos;
		Vector3 tempEulerAngles = tBlobShadowPlane.localEulerAngles;
		tempEulerAngles.y = tPlayerRotation.localEulerAngles.y;
		tBlobShadowPlane.localEulerAngles = tempEulerAngles;
		// The front collider sits 7 units above the player and uses the shadow's angles, so it
		// turns the same way the player does.
		tFrontCollider.position = (tPlayer.position + new Vector3(0, 7, 0));
		tFrontCollider.localEulerAngles = tBlobShadowPlane.localEulerAngles;
	}
	
	public virtual void HidenHarderTip()
	{
		mIsShowHarderObj.SetActive(false);
		Invoke("SetShowHarderFalse", 5);
	}
	
	public virtual void SetShowHarderFalse()
	{
		bIsShowHarderTips = false;
	}
	
	/// <summary>
	/// Adds the distance run on the old map to the score distance and restarts the path distance at
	/// 0 for the new map; fCurrentDistance, the sum of the two, therefore keeps growing. Needs at
	/// least two entries in sruondEff: type 1 plays the first effect, type 3 the second, and any
	/// other type turns both off.
	/// </summary>
	public virtual void ChangMapResetPos(int modleType)
	{
		fScoreDistanceOnPath += fCurrentDistanceOnPath;
		fCurrentDistanceOnPath = 0;
		hInGameScript.pauseGame();
		hMainApp.SendMessage("ShireBackToNormal", SendMessageOptions.DontRequireReceiver);
		if (modleType == 1)
		{
			sruondEff[1].gameObject.SetActive(false);
			sruondEff[0].gameObject.SetActive(true);
			sruondEff[0].Play();
		}
		else if (modleType == 3)
		{
			sruondEff[0].gameObject.SetActive(false);
			sruondEff[1].gameObject.SetActive(true);
			sruondEff[1].Play();
		}
		else
		{
			sruondEff[0].gameObject.SetActive(false);
			sruondEff[1].gameObject.SetActive(false);
		}
		Invoke("DelayPlayMusic", 1);
	}
	
	public virtual void DelayPlayMusic()
	{
		hSoundManager.ChangeBgSound();
	}
	
	private void PosAngleofVector()
	{
		// The player is placed relative to the previous path point, and the direction between the
		// two points gives the lane sideways axis.
		CurPointVector3 = NextPointVector3;
		NextPointVector3 = hMapPrefabsData.setMapMove(fCurrentDistanceOnPath, fCurrentForwardSpeed);
		CurrentDirection = (NextPointVector3 - CurPointVector3);
	}
	
	public virtual void SetTransform()
	{
		// Copies the target lane at the start of the frame; swipes that arrive during the frame
		// apply on the next one.
		int tempStrafePosition = iLanePosition;
		fCurrentDistanceOnPath += fCurrentForwardSpeed;
		fCurrentDistance = (fCurrentDistanceOnPath + fScoreDistanceOnPath);
		// Mileage is the total distance divided by 12, so 240 distance units give a mileage of 20.
		fCurrentMileage = (fCurrentDistance / 12);
		PosAngleofVector();
		Vector3 newPosition = calculateHorizontalPosition(tempStrafePosition);
		// The ray starts 130 above the point and 5 units along x, and reaches 230 units down, so
		// it finds ground from about 130 above to 100 below the player.
		hitArr = Physics.RaycastAll((newPosition + new Vector3(5, 130, 0)), new Vector3(0, (-(100)), 0), 230);
		tempY = 0;
		for (int i = 0; i < hitArr.Length; i++)
		{
			// hitInfo keeps the last element of hitArr; setShadow reads the normal of the highest
			// ground hit. If there is no ground hit, it keeps the previous frame's normal.
			hitInfo = hitArr[i];
			if (hitInfo.transform.gameObject.layer == 9)
			{
				if (tempY < hitInfo.point.y)
				{
					tempY = hitInfo.point.y;
					v3GroundNormal = hitInfo.normal;
				}
			}
			// Counts at most one layer-12 hit per report while the player is airborne. An object
			// named ColliderTT counts only under a parent named "Obstacle_ 27".
			if (isInAir() && iChallengeJumpTimes == 0 && hitInfo.transform.gameObject.layer == 12)
			{
				if (!hitInfo.transform.name.Equals("ColliderTT"))
				{
					iChallengeJumpTimes++;
				}
				else
				{
					if (hitInfo.transform.parent.name.Equals("Obstacle_ 27"))
					{
						iChallengeJumpTimes++;
					}
				}
			}
		}
		// Any ground hit below 10, including no hit at all (tempY stays 0), gives the fixed
		// contact height 17.
		if (tempY < 10)
		{
			fContactPointY = 17;
		}
		else
		{
			fContactPointY = tempY;
		}
		// On the ground the body is set to 0.6 above the contact height on every frame, so it
		// follows slopes and steps.
		if (!bInAir && !bDiveFlag)
		{
			Vector3 tempAnimPos = tPlayer.position;
			tempAnimPos.y = fContactPointY + 0.6f;
			tPlayer.position = tempAnimPos;
		}
		else if (bDiveFlag)
		{
			// The dive starts from where the player is: in the air that is the jump height, on the
			// ground the ground under the player, not the height the last jump left behind.
			fCurrentHeight = tPlayer.position.y;
			setCurrentDiveHeight();
			Vector3 tempAnimPos = tPlayer.position;
			tempAnimPos.y = fCurrentHeight;
			tPlayer.position = tempAnimPos;
		}
		else
		{
			setCurrentJumpHeight();
			Vector3 tempAnimPos = tPlayer.position;
			tempAnimPos.y = fCurrentHeight;
			tPlayer.position = tempAnimPos;
		}
		Vector3 tempAnimPosX = tPlayer.position;
		tempAnimPosX.x = newPosition.x;
		tPlayer.position = tempAnimPosX;
		Vector3 tempAnimPosZ = tPlayer.position;
		tempAnimPosZ.z = newPosition.z;
		tPlayer.position = tempAnimPosZ;
	}
	
	/// <summary>
	/// With a fixedDeltaTime of 0.02, the velocity drops by 10 per frame from 185, and the height
	/// grows by velocity × 0.02 / 1.4; the first frame adds about 2.5 units. The velocity is
	/// clamped to ±185, so the fall speed never exceeds the launch speed.
	/// </summary>
	private void setCurrentJumpHeight()
	{
		fCurrentUpwardVelocity -= Time.fixedDeltaTime * getAccleration();
		fCurrentUpwardVelocity = Mathf.Clamp(fCurrentUpwardVelocity, -fJumpPush, fJumpPush);
		fCurrentHeight += fCurrentUpwardVelocity * (Time.fixedDeltaTime / 1.4f);
		// Landing is detected only when the height goes below the contact point, and it snaps the
		// height to that point.
		if (fCurrentHeight < fContactPointY)
		{
			fCurrentHeight = fContactPointY;
			bInAir = false;
			bInJump = false;
			// During a dive, landing leaves the animation bools alone; setCurrentDiveHeight
			// handles them.
			if (bDiveFlag)
			{
				return;
			}
			if (!hInGameScript.isEnergyZero())
			{
				aPlayerMecAnim.SetBool("JumpAnim", false);
				aPlayerMecAnim.SetBool("RunAnim", true);
			}
		}
	}
	
	private void setCurrentDiveHeight()
	{
		// A dive drops 150 units per second of fixed time (3 per frame at 0.02) until it reaches
		// the contact height. On the ground the first step already goes below it, so the dive ends
		// at once.
		fCurrentHeight -= (150 * Time.fixedDeltaTime);
		if (fCurrentHeight < fContactPointY)
		{
			fCurrentHeight = fContactPointY;
			bInAir = false;
			bInJump = false;
			aPlayerMecAnim.SetBool("JumpAnim", false);
			bDiveFlag = false;
		}
	}
	
	/// <summary>
	/// Returns true only once the death animation has played for iDeathAnimEndTime (3) whole
	/// seconds, counted from the truncated start time. From then on it opens the death menu on
	/// every call until TimeToRun clears the timer.
	/// </summary>
	public virtual bool DeathScene()
	{
		bInAir = false;
		tPlayerRotation.localEulerAngles = new Vector3(0, 0, 0);
		if (iDeathAnimStartTime == 0)
		{
			bControlsEnabled = false;
			aPlayerMecAnim.SetBool("RunAnim", false);
			aPlayerMecAnim.SetBool("DeathAnim", true);
			gameObject.SendMessage("GameOverAddReowrd");
			iTaskJumpTimes = 0;
			iTaskDiveTimes = 0;
			iDeathAnimStartTime = (int)Time.time;
		}
		else if (iDeathAnimStartTime != 0 && (!((Time.time - iDeathAnimStartTime) < iDeathAnimEndTime)))
		{
			hInGameScript.setupDeathMenu();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Without energy the player stops at once. Otherwise the speed moves toward walk speed ×
	/// fixedDeltaTime by a fraction of fixedDeltaTime × 2 per frame: at 180 and 0.02, the target is
	/// 3.6, and 0.5 becomes 0.5 + 3.1 × 0.04 = 0.624.
	/// </summary>
	private void setForwardSpeed()
	{
		if (hInGameScript.isEnergyZero())
		{
			fCurrentForwardSpeed = 0;
		}
		else
		{
			fForwardAccleration = 2.0f;
			fJumpForwardFactor = 1 + ((1 / fCurrentWalkSpeed) * 50);
			fCurrentForwardSpeed = Mathf.Lerp(fCurrentForwardSpeed, fCurrentWalkSpeed * Time.fixedDeltaTime, Time.fixedDeltaTime * fForwardAccleration);
		}
	}
	
	private Vector3 calculateHorizontalPosition(int iStrafeDirection)
	{
		// Turns the path direction 90° in the XZ plane to get the sideways axis along which lanes
		// are laid out.
		Vector2 sideDirection = rotateAlongZAxis(new Vector2(CurrentDirection.x, CurrentDirection.z), 90);
		sideDirection.Normalize();
		// A new lane target restarts the easing curve, so every lane change begins with the small
		// early steps.
		if (beforeChangeLine != iStrafeDirection)
		{
			fChangeLineCount = -0.2f;
		}
		// Lane -1 moves the strafe position down to -1.6, lane 1 up to 1.6, and lane 0 back to 0.
		// Reaching the end clamps the position, resets the curve and returns to the run animation.
		if (iStrafeDirection == -1)
		{
			if (fCurrentStrafePosition > -1.6f)
			{
				ControlChangeLineSpeed();
				fCurrentStrafePosition -= fSpeedMultiplier;
				if (fCurrentStrafePosition <= -1.6f)
				{
					fCurrentStrafePosition = -1.6f;
					fChangeLineCount = -0.2f;
					switchStrafeToSprint();
				}
			}
		}
		else if (iStrafeDirection == 1)
		{
			if (fCurrentStrafePosition < 1.6f)
			{
				ControlChangeLineSpeed();
				fCurrentStrafePosition += fSpeedMultiplier;
				if (fCurrentStrafePosition >= 1.6f)
				{
					fCurrentStrafePosition = 1.6f;
					fChangeLineCount = -0.2f;
					switchStrafeToSprint();
				}
			}
		}
		else if (iStrafeDirection == 0 && fCurrentStrafePosition != 0)
		{
			if (fCurrentStrafePosition < 0)
			{
				ControlChangeLineSpeed();
				fCurrentStrafePosition += fSpeedMultiplier;
				if (fCurrentStrafePosition >= 0)
				{
					fCurrentStrafePosition = 0;
					fChangeLineCount = -0.2f;
					switchStrafeToSprint();
				}
			}
			else if (fCurrentStrafePosition > 0)
			{
				ControlChangeLineSpeed();
				fCurrentStrafePosition -= fSpeedMultiplier;
				if (fCurrentStrafePosition <= 0)
				{
					fCurrentStrafePosition = 0;
					fChangeLineCount = -0.2f;
					switchStrafeToSprint();
				}
			}
		}
		beforeChangeLine = iStrafeDirection;
		// The negation means lane -1 (strafe -1.6) sits at +40 along the sideways axis and lane 1
		// at -40. The clamp matches the ±1.6 limit.
		fHorizontalDistance = -(fCurrentStrafePosition) * 25;
		fHorizontalDistance = Mathf.Clamp(fHorizontalDistance, -40, 40);
		Vector2 vectorFromWPtoPlayer = (sideDirection * fHorizontalDistance) + new Vector2(CurPointVector3.x, CurPointVector3.z);
		// Only x and z from here are used by SetTransform; the height comes from the ground and
		// the jump logic.
		return new Vector3(vectorFromWPtoPlayer.x, tPlayerRotation.position.y, vectorFromWPtoPlayer.y);
	}
	
	/// <summary>
	/// Raises the counter by 0.04 per frame (at 0.02) and sets the step to sqrt(15 − 100·count²)/3
	/// × 0.15. At −0.16 this gives about 0.176, at 0 the peak of about 0.194. After the counter
	/// reaches 0.2 the last step is kept.
	/// </summary>
	public virtual void ControlChangeLineSpeed()
	{
		if (fChangeLineCount < changLineTime)
		{
			fChangeLineCount += Time.fixedDeltaTime * 2;
			fSpeedMultiplier = Mathf.Sqrt(15 - Mathf.Pow(fChangeLineCount, 2.0f) * 100) / 3 * 0.15f;
		}
	}
	
	private Vector2 rotateAlongZAxis(Vector2 inputVector, float angletoRotate)
	{
		Vector2 rotatedPosition = Vector2.zero;
		// Converts degrees to radians, as 57.3 is close to 180/π. The lines below are the standard
		// counter-clockwise rotation.
		angletoRotate /= 57.3f;
		rotatedPosition.x = (Mathf.Cos(angletoRotate) * inputVector.x) - (Mathf.Sin(angletoRotate) * inputVector.y);
		rotatedPosition.y = (Mathf.Sin(angletoRotate) * inputVector.x) + (Mathf.Cos(angletoRotate) * inputVector.y);
		return rotatedPosition;
	}
	
	private void switchStrafeToSprint()
	{
		// Switches back to running only on the ground and with energy left, so a lane change
		// during a jump keeps the jump animation.
		if (!hInGameScript.isEnergyZero() && !isInAir())
		{
			aPlayerMecAnim.SetBool("RunAnim", true);
		}
	}
	
	/// <summary>
	/// Checks for ground 35 units along world z from the player: direction −1 checks +z, any other
	/// value −z. The mask 512 is layer 9, the ground layer that SetTransform uses. If that ground
	/// rises 8 or more above the player, it counts as a wall: the camera-shake message is sent and
	/// the lane change is refused.
	/// </summary>
	public virtual bool ControlTrunLeftDead(int turnDirection)
	{
		Vector3 tempTurnPos = ((this.transform.position));
		if (turnDirection == -1)
		{
			tempTurnPos.z += 35;
		}
		else
		{
			tempTurnPos.z += -35;
		}
		RaycastHit hitInfoTemp = new RaycastHit();
		Physics.Linecast((tempTurnPos + new Vector3(0, 130, 0)), (tempTurnPos + new Vector3(0, (-(100)), 0)), out hitInfoTemp, 512);
		if ((hitInfoTemp.point.y - (this.transform.position.y)) >= 8)
		{
			gameObject.SendMessage("CollderWallShakeCamera", turnDirection, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}
	
	public virtual void TestControl()
	{
		// The upper bound of the integer Random.Range is exclusive, so this picks 1 to 4, one for
		// each swipe kind.
		int keyIndex = Random.Range(1, 5);
		if (keyIndex == 1)
		{
			SwipControl(SwipeDirection.Jump);
		}
		else if (keyIndex == 2)
		{
			SwipControl(SwipeDirection.Right);
		}
		else if (keyIndex == 3)
		{
			SwipControl(SwipeDirection.Left);
		}
		else if (keyIndex == 4)
		{
			SwipControl(SwipeDirection.Duck);
		}
	}
	
	public virtual void SwipControl(SwipeDirection direction)
	{
		// In tutorial mode, only the swipe that matches the current step is taken, and only after
		// GetStartNewGrid has been called. It clears isNewPlayer, so the next step needs
		// NewPlayerControll again. GetSwipeControl reports the step number.
		if (isNewPlayControll)
		{
			if (isNewPlayer && startNewGrid)
			{
				if (this.newPlayGridType == 1 || this.newPlayGridType == 5)
				{
					if (direction == SwipeDirection.Jump)
					{
						isNewPlayer = false;
						gameObject.SendMessage("GetSwipeControl", 1, SendMessageOptions.DontRequireReceiver);
						if (!bInAir)
						{
							bJumpFlag = true;
						}
						return;
					}
				}
				if (this.newPlayGridType == 4)
				{
					if (direction == SwipeDirection.Right)
					{
						isNewPlayer = false;
						gameObject.SendMessage("GetSwipeControl", 4, SendMessageOptions.DontRequireReceiver);
						this.SetSlidFalse();
						if (iLanePosition != 1)
						{
							iLanePosition++;
							this.strafePlayer(StrafeDirection.Strafe_Right);
						}
					}
				}
				if (this.newPlayGridType == 3)
				{
					if (direction == SwipeDirection.Left)
					{
						isNewPlayer = false;
						gameObject.SendMessage("GetSwipeControl", 3, SendMessageOptions.DontRequireReceiver);
						if (iLanePosition != -1)
						{
							iLanePosition--;
							this.SetSlidFalse();
							this.strafePlayer(StrafeDirection.Strafe_Left);
						}
					}
				}
				if (this.newPlayGridType == 2)
				{
					if (direction == SwipeDirection.Duck)
					{
						this.Invoke("SetSlidFalse", 0.1f);
						isNewPlayer = false;
						gameObject.SendMessage("GetSwipeControl", 2, SendMessageOptions.DontRequireReceiver);
						duckPlayer();
					}
				}
			}
		}
		else
		{
			// Normal play ignores swipes while paused or out of energy. A jump counts toward the
			// task tally even when it is refused because the player is in the air.
			if (hInGameScript.isGamePaused() || hInGameScript.isEnergyZero())
			{
				return;
			}
			if (direction == SwipeDirection.Jump)
			{
				if (!bInAir)
				{
					bJumpFlag = true;
				}
				iTaskJumpTimes++;
				StartCoroutine("RecordJumpDive");
			}
			else if (direction == SwipeDirection.Right)
			{
				if (iLanePosition != 1)
				{
					// The lane index changes only when no wall blocks the side; if one does, a
					// bounce sound plays instead.
					if (!ControlTrunLeftDead(1))
					{
						strafePlayer(StrafeDirection.Strafe_Right);
						iLanePosition++;
					}
					else
					{
						hSoundManager.PlayBeBounce();
					}
				}
			}
			else if (direction == SwipeDirection.Left)
			{
				if (iLanePosition != -1)
				{
					if (!ControlTrunLeftDead(-1))
					{
						strafePlayer(StrafeDirection.Strafe_Left);
						iLanePosition--;
					}
					else
					{
						hSoundManager.PlayBeBounce();
					}
				}
			}
			else if (direction == SwipeDirection.Duck)
			{
				// A duck always sets the dive flag, so in the air it becomes a fast drop, and on
				// the ground it ends on the next movement frame.
				bDiveFlag = true;
				duckPlayer();
				iTaskDiveTimes++;
				StartCoroutine("RecordJumpDive");
			}
		}
	}
	
	/// <summary>
	/// Reports the jump, dive and challenge tallies from the last half second and clears them.
	/// Every jump or duck starts one, so a later report can carry zeros for swipes already sent,
	/// and all reports reuse the same array.
	/// </summary>
	public virtual System.Collections.IEnumerator RecordJumpDive()
	{
		yield return new WaitForSeconds(0.5f);
		m_JumpDiveArray[0] = iTaskJumpTimes;
		m_JumpDiveArray[1] = iTaskDiveTimes;
		m_JumpDiveArray[2] = iChallengeJumpTimes;
		gameObject.SendMessage("CSGetJumpDiveTimes", m_JumpDiveArray, SendMessageOptions.DontRequireReceiver);
		iChallengeJumpTimes = 0;
		iTaskJumpTimes = 0;
		iTaskDiveTimes = 0;
	}
	
	public virtual void SwipeMovementControl()
	{
		// Ends a duck once the Slide-to-Run transition plays or DuckAnim has been cleared: it
		// undoes the roll tilt, the shadow offset and the halved collider.
		if (aPlayerMecAnim.GetAnimatorTransitionInfo(0).nameHash == Animator.StringToHash("Base.Slide -> Base.Run") || (!isPlayingDuck() && bInDuck))
		{
			Vector3 tempEulers = tPlayerRotation.localEulerAngles;
			tempEulers.z = 0;
			tPlayerRotation.localEulerAngles = tempEulers;
			Vector3 tempTranslatePosition = tBlobShadowPlane.localPosition;
			tempTranslatePosition.x = 0;
			tBlobShadowPlane.localPosition = tempTranslatePosition;
			bInDuck = false;
			tFrontCollider.localScale = v3BNCDefaultScale;
			// While a dive is still running, the duck animation bools stay as they are.
			if (bDiveFlag)
			{
				return;
			}
			aPlayerMecAnim.SetBool("DuckAnim", false);
			if (!aPlayerMecAnim.GetBool("JumpAnim"))
			{
				aPlayerMecAnim.SetBool("RunAnim", true);
			}
		}
	}
	
	public virtual void duckPlayer()
	{
		bInDuck = true;
		aPlayerMecAnim.SetBool("RunAnim", false);
		aPlayerMecAnim.SetBool("JumpAnim", false);
		aPlayerMecAnim.SetBool("DuckAnim", true);
		// Halves the front collider while ducking; SwipeMovementControl restores the saved scale.
		tFrontCollider.localScale = v3BNCDefaultScale / 2;
	}
	
	public virtual bool isPlayingDuck()
	{
		// With no energy, this reports no duck, whatever the Animator bool holds.
		if (hInGameScript.isEnergyZero())
		{
			return false;
		}
		return aPlayerMecAnim.GetBool("DuckAnim");
	}
	
	public virtual void strafePlayer(StrafeDirection strafeDirection)
	{
		// The strafe bool is cleared by SetAnimLeftRightFalse after 0.2 s.
		string tempDirection = (strafeDirection == StrafeDirection.Strafe_Right) ? "StrafeRightAnim" : "StrafeLeftAnim";
		aPlayerMecAnim.SetBool(tempDirection, true);
		StartCoroutine("SetAnimLeftRightFalse");
	}
	
	public virtual System.Collections.IEnumerator SetAnimLeftRightFalse()
	{
		yield return new WaitForSeconds(0.2f);
		aPlayerMecAnim.SetBool("StrafeLeftAnim", false);
		aPlayerMecAnim.SetBool("StrafeRightAnim", false);
	}
	
	public virtual float getCurrentMileage()
	{
		return fCurrentMileage;
	}
	
	public virtual float getCurrentForwardSpeed()
	{
		return fCurrentForwardSpeed;
	}
	
	/// <summary>
	/// Sets the target that setForwardSpeed eases toward; it always returns 0.
	/// </summary>
	public virtual float setCurrentWalkSpeed(float speed)
	{
		fCurrentWalkSpeed = speed;
		return 0;
	}
	
	/// <summary>
	/// Also true for a jump that is queued but not started and for a dive on the ground, so callers
	/// treat those frames as airborne.
	/// </summary>
	public virtual bool isInAir()
	{
		return (bInAir || bJumpFlag || bInJump || bDiveFlag) ? true : false;
	}
}
