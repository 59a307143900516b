/*
 * Startup script on the UI root of the login scene. Awake converts the screen size to UI units for
 * UIData, calls the Android activity, initializes GUIManager and loads the saved settings. It then
 * wires the button that goes through the loading scene to the GUI scene. MsgMusic switches music
 * and voice together, Update forwards Escape to the activity, and pause and quit save offline time
 * and stamina.
 */
using UnityEngine;
using System;

public class Login : MonoBehaviour{
	// Use this for initialization
	void Awake () {
        UIRoot root = transform.GetComponent<UIRoot>();
        if (root)
        {
            // Scale from pixels to UI units. With activeHeight 640 on a 1280x720 screen the ratio
            // is 0.889, which gives a height of 640 and a width of ceil(1137.8) = 1138.
            float screenRatio = (float)root.activeHeight / Screen.height;
            UIData.ScrrenHeight = Mathf.CeilToInt(Screen.height * screenRatio);
            UIData.ScreenWidth = Mathf.CeilToInt(Screen.width * screenRatio);
        }
        
        // Any failure of the Java call, such as running off Android, is logged and startup goes
        // on.
        try
            {
                Debug.Log("Musci 1");
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("Musci 2");
                jo.Call("Musci");
                Debug.Log("Musci 3");
            }
        }
        catch (Exception e)
        {
                Debug.LogError("Init Error :"+e.Message);
        }

        GUIManager.GetInstance().Init();
        GameSetting.LoadSetting();


        //加载界面点击
        Transform trans = transform.FindChild("btn");
        UIButton btn = trans ? trans.GetComponent<UIButton>() : null;
        if (btn)
        {
        
            
            EventDelegate.Add(btn.onClick, () =>
            {
                GameInfo.ScenceName = "GUIScene";
                Application.LoadLevel("SenceLoading");
            });
        }
	}
    public void MsgMusic(string arg)
    {

        Debug.Log(" MsgMusic "+arg);
        // Only "cg" turns music and voice on and plays sound 0. Any other value stops sound 3 and
        // turns both off. Either choice is saved.
        if (arg=="cg")
        {
            Debug.Log(" MsgMusic 1 " + arg); 
            GameSetting.s_bMusicSet = true;
            GameSetting.s_bVoiceSet = true;
            GameSetting.SaveMusicAndVoice();
            SoundController.Play(0);
        }
        else
        {
            Debug.Log(" MsgMusic 2 " + arg); 
            SoundController.CloseMusic(3);
            GameSetting.s_bMusicSet = false;
            GameSetting.s_bVoiceSet = false;
            GameSetting.SaveMusicAndVoice();
        }


    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            try
            {
                Debug.Log(" Escape 2" );
                // Escape is passed to the activity's onExitGameEx; errors are logged, not thrown.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("onExitGameEx");
                }
                
            }
            catch (Exception e)
            {
                Debug.LogError("onExit Error :" + e.Message);
            }
        }
	}
    /// <summary>
    /// A pause saves offline time and stamina; then they are read back and stamina is recomputed, so
    /// time spent paused is counted on resume.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            GameSetting.SaveUnderLineTime();
            GameSetting.SavePowerNumber();
        }
        GameSetting.GetUnderLineTime();
        GameSetting.CalculatePower();
    }
    void OnApplicationQuit()
    {
        // Progress is saved before the network connection and its thread are shut down.
        GameSetting.SaveUnderLineTime();
        GameSetting.SavePowerNumber();
        NetConnect.BreakConnect();
        NetConnect.StopThread();
    }
}
