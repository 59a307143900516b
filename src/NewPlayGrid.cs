/*
 * Shows a direction hint made of arrow sprites. ControlPlayGridType turns a direction code into a
 * position and rotation for the arrow group and plays the matching clip on sZTSpr's Animation.
 * Meanwhile Update runs a highlight along the arrows: every tenth frame one sprite in jianTouStr
 * gets full alpha and the others get 0.3.
 */
using UnityEngine;

public class NewPlayGrid : MonoBehaviour {

    public UISprite jTouSpr;
    public GameObject sZTSpr;

    public UISprite[] jianTouStr;
    public GameObject jianTouStrObj;

    Animation btnAnim;

    int curIndex = 0;

    float normalAlpha = 1;
    float grayAlpha = 0.3f;

    public void ControlPlayGridType(int type)
    {
        // Fetched on the first call and reused after that.
        if (null == btnAnim)
        {
            btnAnim = sZTSpr.GetComponent<Animation>();
        }
        // Codes 2, 3 and 4 are literals. The UP and USESKILL codes share the up layout, and any
        // other code changes nothing.
        switch (type)
        {
            case (int)EPlayerState.UP:
                NewPlayGridUp();
                btnAnim.Play("Up");
                break;
            case 2:
                NewPlayGridDown();
                btnAnim.Play("Down");
                break;
            case 3:
                NewPlayGridLeft();
                btnAnim.Play("Left");
                break;
            case 4:
                NewPlayGridRight();
                btnAnim.Play("Right");
                break;
            case (int)EPlayerState.USESKILL:
                NewPlayGridUp();
                btnAnim.Play("Up");
                break;
        }
    }

    //计时器
    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            for (int i = 0; i < jianTouStr.Length; i++)
            {
                if (i == curIndex)
                {
                    jianTouStr[i].alpha = normalAlpha;
                }
                else
                {
                    jianTouStr[i].alpha = grayAlpha;
                }
            }

            curIndex++;
            // The index wraps at 5 whatever the array length, so with three sprites, steps 3 and 4
            // leave all of them dim.
            if (curIndex == 5)
            {
                curIndex = 0;
            }
        }
    }

    public void NewPlayGridUp()
    {
        jianTouStrObj.transform.localPosition = Vector3.zero;
        jianTouStrObj.transform.localEulerAngles = Vector3.zero;
    }

    public void NewPlayGridDown()
    {
        jianTouStrObj.transform.localPosition = new Vector3(0,150,0);
        jianTouStrObj.transform.localEulerAngles = new Vector3(0, 0, 180);

    }

    public void NewPlayGridLeft()
    {
        // Left and Right only rotate, so after Down the group stays at y 150.
        jianTouStrObj.transform.localEulerAngles = new Vector3(0, 0, 90);
    }

    public void NewPlayGridRight()
    {
        jianTouStrObj.transform.localEulerAngles = new Vector3(0, 0, -90);

    }
}
