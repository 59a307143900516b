/*
 * Handles resuming play on the player object. CCallJsResumeGame re-enables the camera and starts a
 * delayed resume, while the tunnel and new-play-grid paths resume at once. The delayed path is a
 * state machine in FixedUpdate (0 idle, 1 requested, 2 counting) that calls
 * InGameScript.processClicksPauseMenu(Resume) after 3 seconds. The enemy Animator and the music
 * are restored by Invoke on their own timers.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuScript : MonoBehaviour
{
    private Camera mainCamera;
    private ControllerScript hControllerScript;
    private InGameScript hInGameScript;
    public int iResumeGameState;
    private float fResumeGameStartTime;
    
    public MenuScript()
    {
    }
    
    public void Start()
    {
        this.mainCamera = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera;
        this.hControllerScript = this.gameObject.GetComponent(typeof(ControllerScript)) as ControllerScript;
        this.hInGameScript = this.gameObject.GetComponent(typeof(InGameScript)) as InGameScript;
    }
    
    public void FixedUpdate()
    {
        if (this.iResumeGameState == 0)
        {
            return;
        }
        if (this.iResumeGameState == 1)
        {
            // The stamp keeps the fraction, so the wait is 3 seconds and PlayerEnemyAnim (2.8 s)
            // comes first; with Time.time 12.7 Resume fires at 15.7.
            this.fResumeGameStartTime = Time.time;
            this.iResumeGameState = 2;
        }
        else if (this.iResumeGameState == 2 && Time.time - this.fResumeGameStartTime >= 3)
        {
            // Resume only flags InGameScript, whose next Update unpauses the game. The state then
            // returns to 0, so this branch fires once per request.
            this.hInGameScript.processClicksPauseMenu(PauseMenuEvents.Resume);
            this.fResumeGameStartTime = 0;
            this.iResumeGameState = 0;
        }
    }
    
    private void CCallJsResumeGame()
    {
        this.hControllerScript.swipeLogic.IgnoreUseItemJs();
        this.mainCamera.enabled = true;
        this.iResumeGameState = 1;
        this.Invoke("PlayerEnemyAnim", 2.8f);
    }
    
    /// <summary>
    /// Clearing iResumeGameState stops any 3-second countdown that is already running.
    /// </summary>
    private void EnterTunnelCCallJsResumeGame()
    {
        this.mainCamera.enabled = true;
        this.hInGameScript.processClicksPauseMenu(PauseMenuEvents.Resume);
        this.fResumeGameStartTime = 0;
        this.iResumeGameState = 0;
        this.hControllerScript.hEnemyController.ControllAnimSpeed(false);
    }
    
    public void NewPlayGridResumeGame()
    {
        this.mainCamera.enabled = true;
        this.hInGameScript.processClicksPauseMenu(PauseMenuEvents.Resume);
        this.fResumeGameStartTime = 0;
        this.iResumeGameState = 0;
        this.hControllerScript.hEnemyController.ControllAnimSpeed(false);
    }
    
    public void PlayBgMusic()
    {
        this.hControllerScript.hSoundManager.ChangeBgSound();
    }
    
    /// <summary>
    /// Runs 2.8 s after CCallJsResumeGame. It unfreezes the enemy, updates the pause sprite through
    /// the UI and schedules the music 2 s later, which is 4.8 s after the resume request.
    /// </summary>
    public void PlayerEnemyAnim()
    {
        this.hControllerScript.hEnemyController.ControllAnimSpeed(false);
        GameObject.Find("UI Root").SendMessage("UpdatePauseSprieName", SendMessageOptions.DontRequireReceiver);
        this.Invoke("PlayBgMusic", 2f);
    }
    
    public void StartGameByUiScene()
    {
        this.hInGameScript.launchGame();
    }
}
