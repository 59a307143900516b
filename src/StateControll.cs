/*
 * Shows a status icon with a timed bar. ShowStateByIndex picks a sprite by status index, then
 * starts two value tweens over the given time: one drives the bar's fillAmount from 0 to 1 and the
 * other its alpha from 0 to 0.8, through the onupdate callbacks. ControllItweenState pauses or
 * resumes them together with the tweens on the grandparent object. HidenStateByIndex stops them
 * and hides the icon.
 */
using UnityEngine;

public class StateControll : MonoBehaviour {

    public GameObject stateObj;

    public UISprite proGressBar;
     
    //需要显示的状态
	
	public void ShowStateByIndex(int index,float time)
	{
        // Stopping first keeps a previous status's tweens from still writing to the bar once the
        // new ones start.
        if (null != gameObject.GetComponent<iTween>())
        {
            iTween.Stop(gameObject);
        }

        stateObj.SetActive(true);

		// Index 4 and DOUBLECOIN both use "icon_2", and an unmatched index keeps the last sprite
		// name.
		switch(index)
		{
		case (int)EStatusIndex.SPRINT:
            stateObj.GetComponent<UISprite>().spriteName = "icon_1";
            break;
        case (int)EStatusIndex.HARDER:
            //状态显示
            stateObj.GetComponent<UISprite>().spriteName = "icon_3";
            break;
        case (int)EStatusIndex.DOUBLECOIN:
            //状态显示
            stateObj.GetComponent<UISprite>().spriteName = "icon_2";
            break;
        case 4:
            //状态显示
            stateObj.GetComponent<UISprite>().spriteName = "icon_2";
            break;
        case (int)EStatusIndex.MAGNET:
            //状态显示
            stateObj.GetComponent<UISprite>().spriteName = "icon_4";
            break;
        case 6:
            //状态显示
            stateObj.GetComponent<UISprite>().spriteName = "10007";
            break;
		}

        proGressBar.fillAmount = 1;

        iTween.ValueTo(this.gameObject, iTween.Hash("name", "UpdateProGress", "from", 0, "to", 1f, "onupdate", "UpdateProGressValue", "time", time));
        iTween.ValueTo(this.gameObject, iTween.Hash("name", "UpdateProGressR", "from", 0f, "to", 0.8f, "onupdate", "UpdateProGressValueR", "time", time));
	}

    //暂停、继续状态
    public void ControllItweenState(bool isStop)
    {
        if (isStop)
        {
            if (null != gameObject.GetComponent<iTween>())
            {
                iTween.Pause(this.gameObject);
            }

            // The grandparent is paused whether or not this object has a tween, so this object
            // must sit two levels deep.
            iTween.Pause(this.transform.parent.parent.gameObject);
        }
        else
        {
            if (null != gameObject.GetComponent<iTween>())
            {
                iTween.Resume(this.gameObject);
            }

            iTween.Resume(this.transform.parent.parent.gameObject);
        }
    }


    //需要消失的状态
    void UpdateProGressValueR(float valuse)
    {
        proGressBar.alpha = valuse;
    }

    void UpdateProGressValue(float valuse)
    {
        proGressBar.fillAmount = valuse;
    }

	public void HidenStateByIndex()
	{
        if (null != gameObject.GetComponent<iTween>())
        {
            iTween.Stop(this.gameObject);
        }

		stateObj.SetActive(false);
	}
}
