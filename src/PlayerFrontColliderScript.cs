/*
 * Handles whatever the player's front collider hits. OnCollisionEnter sorts hits by tag and
 * forwards each one to the player, UI Root or InGameScript, by direct call or SendMessage. Any
 * other tag counts as an obstacle: it stops the player and zeroes energy only while
 * m_BiggerIgnorMotion and m_InvincibleIgnorUnMotion are both true, and is passed on as non-lethal
 * otherwise. The activate and deactivate methods toggle those two flags.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerFrontColliderScript : MonoBehaviour
{

	private InGameScript hInGameScript;
	private CameraController hCamerControl;
	private Animation anim;
	/// <summary>
	/// True means obstacle hits are lethal. deactivateCollider clears it and activateCollider sets
	/// it again.
	/// </summary>
	private bool m_BiggerIgnorMotion = true;
	private bool m_InvincibleIgnorUnMotion = true;
	public GameObject hPlayer;
	public GameObject hMainApp;
	private BoxCollider hBoxCollider;
	private Vector3 normallSize = new Vector3(11, 11, 4);
	private Vector3 biggerSize = new Vector3(11, 20,20);
	private SoundManager soundManager;
	
	
	public void Start ()
	{
		soundManager = GameObject.Find ("SoundManager").GetComponent (typeof(SoundManager)) as SoundManager;
		hPlayer = GameObject.Find ("Player");
		hMainApp = GameObject.Find ("UI Root");
		hInGameScript = hPlayer.GetComponent (typeof(InGameScript)) as InGameScript;
		hCamerControl = GameObject.Find ("Main Camera").GetComponent (typeof(CameraController)) as CameraController;
		hBoxCollider = GetComponent (typeof(BoxCollider)) as BoxCollider;
	}
	
	public void PlayCoinSound ()
	{
		soundManager.PlayCoinSound ();
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if (collision.transform.tag.Equals ("Boss")) {
			if (collision.transform.name.Equals ("Collider2")) {
				collision.transform.parent.gameObject.SetActive (false);
				hInGameScript.ColliderBossItem (1);
				soundManager.PlayCoinSound ();
				Invoke ("PlayCoinSound", 0.2f);
				Invoke ("PlayCoinSound", 0.4f);
			} else if (collision.transform.name.Equals ("Collider3")) {
				collision.transform.parent.FindChild ("Tips").gameObject.SetActive (false);
				hPlayer.SendMessage ("BaseBallAttackEnemy", collision.transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
			}
		} else if (collision.transform.tag.Equals ("Buff")) {
			collision.gameObject.SetActive (false);
			collision.transform.parent.gameObject.AddComponent ("NpcMoveUpController");
			hMainApp.SendMessage ("AddBuffItem", SendMessageOptions.DontRequireReceiver);
		} else if (collision.transform.tag.Equals ("coin")) {	
			// Disabling the collider keeps the same coin from hitting twice, and the coin is
			// dropped 30 units. collectedPowerup ignores the 2 and adds one coin.
			collision.collider.enabled = false;
			collision.transform.position = collision.transform.position + new Vector3 (0, -30, 0);
			hPlayer.SendMessage ("collectedPowerup", 2, SendMessageOptions.DontRequireReceiver);
		} else if (collision.transform.tag.Equals ("enter")) {	
			hInGameScript.InGameJumpIntoNextType (1);
		} else if (collision.transform.tag.Equals ("out")) {
			hInGameScript.InGameJumpIntoNextType (2);
		} else if (collision.transform.tag.Equals ("Gift")) {
			collision.transform.parent.localPosition = new Vector3 (0, 200, 0);
			hPlayer.SendMessage ("AddGiftItem", SendMessageOptions.DontRequireReceiver);
		} else if (collision.transform.tag.Equals ("CiTie")) {	
			collision.transform.parent.gameObject.SetActive (false);
			hMainApp.SendMessage ("GameGetCiTieEffect", SendMessageOptions.DontRequireReceiver);
		} else if (collision.transform.tag.Equals ("Tunnel")) {	
			hMainApp.SendMessage ("CCallJsEnterTunnel", SendMessageOptions.DontRequireReceiver);
			collision.transform.parent.gameObject.SetActive (false);
		} else if (m_BiggerIgnorMotion && m_InvincibleIgnorUnMotion) {
			// This obstacle plays an animation on its C_shirenhua sibling, which ResetAnim reverts
			// after 3 s. It returns early, so no NpcMoveController is added.
			if (collision.transform.name.Equals ("Parmar")) {		
				anim = collision.transform.parent.FindChild ("C_shirenhua").gameObject.GetComponent (typeof(Animation)) as Animation;
				anim.Play ("daiji ");
				Invoke ("ResetAnim", 3f);
				hInGameScript.hControllerScript.PlayerStartMove (false);
				hCamerControl.PlayerDeadCamerHold (true);
				hInGameScript.collidedWithObstacle ();
				return;
			}
			// ColliderTT hits keep their collider. Every other obstacle has its collider disabled
			// and NpcMoveController added to its parent.
			if (!collision.transform.name.Equals ("ColliderTT")) {	
				collision.collider.enabled = false;
				collision.transform.parent.gameObject.AddComponent ("NpcMoveController");
			}
			hInGameScript.hControllerScript.PlayerStartMove (false);
			hCamerControl.PlayerDeadCamerHold (true);
			hInGameScript.collidedWithObstacle ();
		} else {
			if (!collision.transform.name.Equals ("ColliderTT")) {
				hPlayer.SendMessage ("BiggerCollison", collision.transform.parent, SendMessageOptions.DontRequireReceiver);
			} else {
				collision.collider.enabled = false;
				hPlayer.SendMessage ("InvinceCollisonTT", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Acts only on the last stored Animation. A second Parmar hit within 3 s replaces it, so the
	/// first pending call plays and clears that one and the later call finds null.
	/// </summary>
	public void ResetAnim ()
	{
		if (anim != null) {
			anim.Play ("gongji");
			anim = null;
		}
	}
	
	/// <summary>
	/// Scales the collider's GameObject, growing the box from 11x11x4 to 11x20x20 in local units;
	/// NormallCollider restores the original size.
	/// </summary>
	public void BiggerCollider ()
	{
		hBoxCollider.transform.localScale = biggerSize;
	}
	
	public void NormallCollider ()
	{
		hBoxCollider.transform.localScale = normallSize;
	}
	
	public void activateCollider ()
	{
		m_BiggerIgnorMotion = true;
	}
	
	public void deactivateCollider ()
	{
		m_BiggerIgnorMotion = false;
	}
	
	public void activateExplosionCollider ()
	{
		m_InvincibleIgnorUnMotion = true;
	}
	
	public void deactivateExplosionCollider ()
	{
		m_InvincibleIgnorUnMotion = false;
	}
}
