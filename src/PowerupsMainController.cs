/*
 * Counts the player's coins and special units and turns powerup states into front-collider and
 * speed changes. The coin methods add to iCurrencyUnits, which InGameScript copies into its score
 * message. The PowerControll methods map true to the non-lethal collider state or to faster
 * running.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerupsMainController : MonoBehaviour
{

	public int iCurrencyUnits;

	public int specialUnit;
	
	private SoundManager hSoundManager;
	
	private ControllerScript hControllerScript;

	private PlayerFrontColliderScript hPlayerFrontColliderScript;

	public void Start ()
	{
		hControllerScript = GetComponent (typeof(ControllerScript)) as ControllerScript;
		hSoundManager = GameObject.Find ("SoundManager").GetComponent (typeof(SoundManager)) as SoundManager;
		hPlayerFrontColliderScript = GameObject.Find ("PlayerFrontCollider").GetComponent (typeof(PlayerFrontColliderScript)) as PlayerFrontColliderScript;
		iCurrencyUnits = 0;
	}
	
	/// <summary>
	/// The index is not used, so every call adds exactly one coin.
	/// </summary>
	public void collectedPowerup (int index)
	{
		iCurrencyUnits++; //Add Gold
		hSoundManager.PlayCoinSound ();
		gameObject.SendMessage ("CMD_SHOW_LIGHT");//show Light Eff


	}
	
	public void CcollectSpecialCoin (int count)
	{
		iCurrencyUnits = iCurrencyUnits + count;
		specialUnit++;

	}
	
	public void CcollectedPowerup (int currencyType)
	{
		iCurrencyUnits++; //Add Gold
		hSoundManager.PlayCoinSound ();

	}
	
	/// <summary>
	/// InGameScript's revive timer toggles the same front-collider flag, so a later call from
	/// either side wins.
	/// </summary>
	public void PowerControllBlinkMonster (Boolean isSprint)
	{
		if (isSprint) {
			hPlayerFrontColliderScript.deactivateCollider ();			
		} else {
			hPlayerFrontColliderScript.activateCollider ();			
		}
	}

	public void PowerControllExplosionMonster (Boolean explosion)
	{
		if (explosion) {
			hPlayerFrontColliderScript.deactivateExplosionCollider ();
		} else {
			hPlayerFrontColliderScript.activateExplosionCollider ();
		}
	}

	public void PowerControllRunFaster (Boolean isFaster)
	{
		if (isFaster) {
			hControllerScript.StartRunFaster ();
		} else {
			hControllerScript.NormalSprintSpeed ();
		}
	}
	
	/// <summary>
	/// Expects at least three entries, in the order run faster, explosion, blink. For example,
	/// {false, true, false} sets normal speed and turns only the explosion flag off, which alone
	/// makes obstacle hits non-lethal.
	/// </summary>
	public void UpdatePlayerStateInfo (Boolean[] infor)
	{
		PowerControllRunFaster (infor [0]);
		PowerControllExplosionMonster (infor [1]);
		PowerControllBlinkMonster (infor [2]);
	}

	public void NewPlayGridIgnorMonster (Boolean isNew)
	{
		if (isNew) {
			PowerControllExplosionMonster (true);
			PowerControllBlinkMonster (true);
		} else {
			PowerControllExplosionMonster (false);
			PowerControllBlinkMonster (false);
		}
	}
	
	public void UpdateUnits (int unit)
	{
		iCurrencyUnits += unit;
	}
}
