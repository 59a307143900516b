/*
 * Drops this object to local y -10 over 2 seconds. On arrival it shakes the camera, plays a drop
 * sound if voice is on, attaches an effect from Resources and wobbles its rotation.
 */
using UnityEngine;

public class RockMonsterControll : MonoBehaviour {

    CACTORManager m_cactor;
    //开始进入游戏后自动移动到地面上

    public void StartMove(CACTORManager cactor)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", new Vector3(transform.localPosition.x, -10, transform.localPosition.z), 
            "time", 2f,
            "islocal", true,
            "oncomplete", "ShakePos",
            "easetype", iTween.EaseType.easeInCubic));

        // Stored after the tween starts; ShakePos needs it but runs only when the tween completes.
        m_cactor = cactor;
    }

    void ShakePos()
    {
        m_cactor.ShakeCamera();

        if (GameSetting.s_bVoiceSet)
        {
            m_cactor.PlayRockDropMusic();
        }

        CreateEff();

        iTween.ShakeRotation(gameObject,new Vector3(-5,0,0),1);
    }

    void CreateEff()
    {
        GameObject effObj = (GameObject)GameObject.Instantiate(Resources.Load("EFF/yan"));

        effObj.transform.parent = this.transform;
        effObj.transform.localPosition = Vector3.zero;
    }
}
