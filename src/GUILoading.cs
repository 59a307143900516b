/*
 * Runs a loading screen that starts loading the scene named by GameInfo.ScenceName in the
 * background with activation held back. It counts a percentage label, a filled bar and a head
 * marker up to 100, one step per frame, and then lets the scene activate. Start looks up the child
 * widgets, stretches the sibling "bg" texture to the screen size and launches the coroutine. The
 * pause and quit handlers save offline time and power through GameSetting, and quitting also
 * closes the network connection.
 */
using UnityEngine;
using System.Collections;

public class GUILoading : MonoBehaviour
{
    AsyncOperation async = null;
    UILabel m_labProgress;
    UISprite m_sprFore;
    Transform m_cHead;
    float m_fLength = 438;

    void Start()
    {
        Transform _tf = transform;
        m_labProgress = _tf.FindChild("progress").GetComponent<UILabel>();
        m_sprFore = _tf.FindChild("fore").GetComponent<UISprite>();
        m_cHead = _tf.FindChild("head");

        UITexture _tex = _tf.parent.FindChild("bg").GetComponent<UITexture>();
        if (_tex)
        {
            _tex.width = UIData.ScreenWidth;
            _tex.height = UIData.ScrrenHeight;
        }
        _tf = null;
        _tex = null;

        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        int progress = 0;
        int shown = 0;

        async = Application.LoadLevelAsync(GameInfo.ScenceName);

        async.allowSceneActivation = false;
        // Progress is sampled once here, so the first loop only catches up to that single reading
        // before the count carries on to 100.
        if (async.progress < 0.9F)
        {
            progress = (int)(async.progress * 100);
            while (shown < progress)
            {
                shown++;
                m_labProgress.text = shown.ToString() + "%";
                m_sprFore.fillAmount = shown / 100.0f;
                // The head tracks the end of the bar as x = -219 + 438 * fill, so 0% puts it at
                // -219, 50% at 0 and 100% at 219.
                m_cHead.localPosition = new Vector3(-219 + m_fLength * m_sprFore.fillAmount, 58, 0);
                yield return new WaitForEndOfFrame();
            }
        }
        progress = 100;

        while (shown < progress)
        {
            shown++;
            m_labProgress.text = shown.ToString() + "%";
            m_sprFore.fillAmount = shown / 100.0f;
            m_cHead.localPosition = new Vector3(-219 + m_fLength * m_sprFore.fillAmount, 58, 0);
            yield return null;
        }
        // Activation is released only after the display has reached 100%.
        async.allowSceneActivation = true;
        //加载场景

    }

    void OnDestroy()
    {
        async = null;
        m_labProgress = null;
        m_sprFore = null;
        m_cHead = null;
    }

    /// <summary>
    /// Saves the offline time and power on pause; then they are read back and power is recomputed,
    /// so time spent paused is counted on resume.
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
        GameSetting.SaveUnderLineTime();
        GameSetting.SavePowerNumber();

        // The connection is closed only after the offline time and power are saved.
        NetConnect.BreakConnect();
        NetConnect.StopThread();
    }
}
