/*
 * Drives a challenge HUD with three targets from GameSetting.s_TaskChallengeRecord, a countdown, a
 * progress bar and three stars. InitInfo labels the targets, resets progress and starts the
 * countdown as an iTween value tween. UpdateInfo moves the bar and lights stars, and past the top
 * target shows the result banner once. When time runs out iTween calls ChallengeFail, which shows
 * failure only if the first target wasn't met. Both paths then wait 2.5 seconds in ShowReword and
 * open GUIChallengeReward with the final count.
 */
using UnityEngine;
using System.Collections;

public class GUIGameChallenge : MonoBehaviour
{
	public UILabel[] countLab;
	
	public UISprite[] dataStar;
	
	public UILabel timeLab;
	
	public UISprite scrollBarSpr;
	public Transform scrollBarTrans;
	
	private int m_CurDataCount;
	private int m_MaxDataCount;
	
	private MainApp2 m_App;
	
	private bool startRecord;
	
	private float curTime;
	
	private GUIChallengeReward challengeReward;
	
	public void InitInfo(MainApp2 mainApp)
	{
		m_App = mainApp;
		
		for (int i = 0; i< 3; i++)
		{
			// These task IDs show their targets with the 个 suffix; all other tasks use 米.
			if (GameSetting.s_TaskChallengeRecord.TaskID == 2 || GameSetting.s_TaskChallengeRecord.TaskID == 3 
			    || GameSetting.s_TaskChallengeRecord.TaskID == 4 || GameSetting.s_TaskChallengeRecord.TaskID == 9 || GameSetting.s_TaskChallengeRecord.TaskID == 12 
			    || GameSetting.s_TaskChallengeRecord.TaskID == 13 || GameSetting.s_TaskChallengeRecord.TaskID == 14 || GameSetting.s_TaskChallengeRecord.TaskID == 19  || GameSetting.s_TaskChallengeRecord.TaskID == 22 || GameSetting.s_TaskChallengeRecord.TaskID == 23
			    || GameSetting.s_TaskChallengeRecord.TaskID == 24 || GameSetting.s_TaskChallengeRecord.TaskID == 29)
			{
				countLab[i].text = GameSetting.s_TaskChallengeRecord.DataCounts[i].ToString() + "个";
			}
			else
			{
				countLab[i].text = GameSetting.s_TaskChallengeRecord.DataCounts[i].ToString() + "米";	
			}
			
		}
		
		// With targets 100, 200 and 300 this is 299, so progress updates while the count is below
		// 299. The next UpdateInfo call after the count reaches 299 or more runs the completion
		// branch.
		m_MaxDataCount = GameSetting.s_TaskChallengeRecord.DataCounts[2] - 1;
		
		m_CurDataCount = 0;
		
		startRecord = true;
		
		curTime = GameSetting.s_TaskChallengeRecord.TimeCount * 1f;
		
		StartChallengeTime();
	}

	private void StartChallengeTime()
	{
		// Clears earlier tweens on this object so a restart doesn't run two countdowns at once.
		iTween.Stop(this.gameObject);
		
		int timeValue = (int)(curTime);
		
		// Counts from the whole seconds down to 0 over curTime seconds, sending each value to
		// UpdateTime and calling ChallengeFail at the end.
		iTween.ValueTo(this.gameObject, iTween.Hash("name","ChallengeTime","from",timeValue,"to",0,
		                                            "onupdate","UpdateTime","oncomplete","ChallengeFail","time",curTime));
	}
	
	public void PauseChallengeTime(bool pause)
	{
		if (pause)
		{
			iTween.Pause(this.gameObject);
		}
		else
		{
			iTween.Resume(this.gameObject);
		}
	}

	public void UpdateTime(int value)
	{
		// 125 shows as "2:05"; 45 shows as "45" with no minutes part.
		timeLab.text = value / 60 > 0 ? (value / 60 ).ToString() + ":" + (value % 60).ToString("00"):(value % 60).ToString();
		
		// Keeping the remaining time here lets StartChallengeTime resume from it.
		curTime = 1f * value;
		
		if (curTime == 30 || curTime == 29)
		{
			timeLab.color = Color.red;
		}
	}
	
	public void UpdateInfo(int dataCount, int type)
	{
		// Type 1 sets the count outright; any other type adds to it.
		if (m_CurDataCount < m_MaxDataCount)
		{
			if (type == 1)
			{
				m_CurDataCount = dataCount;
			}
			else
			{
				m_CurDataCount += dataCount;
			}
			

			// Each target band fills a third of the bar. With targets 100, 200 and 300, a count of
			// 150 gives 50*0.333/100 + 0.333 ≈ 0.50.
			if (m_CurDataCount <= GameSetting.s_TaskChallengeRecord.DataCounts[0])
			{
				scrollBarSpr.fillAmount = m_CurDataCount * 0.333f / GameSetting.s_TaskChallengeRecord.DataCounts[0];
				
			}
			else if (m_CurDataCount > GameSetting.s_TaskChallengeRecord.DataCounts[0] && m_CurDataCount <= GameSetting.s_TaskChallengeRecord.DataCounts[1])
			{
				scrollBarSpr.fillAmount = (m_CurDataCount - GameSetting.s_TaskChallengeRecord.DataCounts[0]) * 0.333f 
					/ (GameSetting.s_TaskChallengeRecord.DataCounts[1] - GameSetting.s_TaskChallengeRecord.DataCounts[0]) + 0.333f;
			}
			else if (m_CurDataCount > GameSetting.s_TaskChallengeRecord.DataCounts[1])
			{
				scrollBarSpr.fillAmount = (m_CurDataCount - GameSetting.s_TaskChallengeRecord.DataCounts[1]) * 0.333f
					/ (GameSetting.s_TaskChallengeRecord.DataCounts[2] - GameSetting.s_TaskChallengeRecord.DataCounts[1]) + 0.666f;
			}
			
			if (scrollBarSpr.fillAmount < 0.5f)
			{
				// The y position runs from -275 when empty to 267 when full.
				scrollBarTrans.localPosition = new Vector3(0, - 275 + 542 * scrollBarSpr.fillAmount, 0);
			}
			else
			{
				scrollBarTrans.localPosition = new Vector3(0, 542 * scrollBarSpr.fillAmount - 275 , 0);
			}
			
			// Only one star branch runs per call, each below the next threshold, so a jump past
			// several thresholds lights the earlier stars in the later branch.
			if (m_CurDataCount >= GameSetting.s_TaskChallengeRecord.DataCounts[0] && m_CurDataCount < GameSetting.s_TaskChallengeRecord.DataCounts[1] && !dataStar[0].spriteName.Equals("xingxing_11"))
			{
				dataStar[0].spriteName = "xingxing_11";

				dataStar[0].animation.Play();
			}
			else if (m_CurDataCount >= GameSetting.s_TaskChallengeRecord.DataCounts[1] && m_CurDataCount < GameSetting.s_TaskChallengeRecord.DataCounts[2] && !dataStar[1].spriteName.Equals("xingxing_11"))
			{
				dataStar[0].spriteName = "xingxing_11";
				dataStar[0].MakePixelPerfect();
				dataStar[1].spriteName = "xingxing_11";

				dataStar[1].animation.Play();
			}
			else if (m_CurDataCount >= GameSetting.s_TaskChallengeRecord.DataCounts[2] && !dataStar[2].spriteName.Equals("xingxing_11"))
			{
				dataStar[0].spriteName = "xingxing_11";
				dataStar[1].spriteName = "xingxing_11";
				dataStar[2].spriteName = "xingxing_11";

			}
		}
		else if (startRecord)
		{	
			// Clearing the flag makes completion run once; later calls fall through both branches.
			startRecord = false;
			
			// Clamped to the top target, so the reward gets exactly that count.
			m_CurDataCount = GameSetting.s_TaskChallengeRecord.DataCounts[2];
			
			dataStar[0].spriteName = "xingxing_11";
			dataStar[0].MakePixelPerfect();
			dataStar[1].spriteName = "xingxing_11";
			dataStar[1].MakePixelPerfect();
			dataStar[2].spriteName = "xingxing_11";

			dataStar[2].animation.Play ();
			
			scrollBarSpr.fillAmount = 1;
			scrollBarTrans.localPosition = new Vector3(0, 271, 0);	
		
			GameObject.Find("PlayerFrontCollider").gameObject.collider.enabled=false;	//挑战成功关闭所有碰撞
			ShowChallengeSucessUI(true);
			// Started by name, so the reward opens 2.5 seconds after the banner.
			StartCoroutine("ShowReword");
		}
	}
	
	/// <summary>
	/// 展示挑战成功界面
	/// </summary>
	private void ShowChallengeSucessUI(bool isSucess){
		m_App.CCallJsStopGame();
		PauseChallengeTime(true);
		// The HUD's parent is hidden.
		transform.parent.gameObject.SetActive(false);
		// Moving this object to the root keeps it active, so its coroutines and tweens can still
		// run. The banner below then lands under the root too.
		transform.parent=transform.root;
		transform.FindChild("Box").gameObject.SetActive(false);
		GameObject prefab = Resources.Load("UI/UI_ChallengeSucess") as GameObject;
		GameObject SuccessUI = (GameObject)Object.Instantiate(prefab);
		SuccessUI.transform.parent=transform.parent;
		SuccessUI.transform.localPosition=new Vector3(0,150,0);
		SuccessUI.transform.localScale=Vector3.one;
		
		GameObject text=SuccessUI.transform.FindChild("Spr2").gameObject;
		
		// Failure swaps the title sprite and greys the text; both outcomes then ease Spr2 to
		// (0,60,0) over 1.5 seconds.
		if(!isSucess){	//挑战失败
			SuccessUI.transform.FindChild("Spr1").GetComponent<UISprite>().spriteName="tiaozhanshibai";
			text.GetComponent<UITexture>().color=Color.gray;
		}
		iTween.MoveTo(text,iTween.Hash("position",new Vector3(0,60,0),"time",1.5f,"islocal",true,"easetype",iTween.EaseType.easeInCubic));
	}
	
	/// <summary>
	/// 挑战失败
	/// </summary>
	public void ChallengeFail()
	{
		// At time-out, meeting the first target still counts as success.
		if (m_CurDataCount < GameSetting.s_TaskChallengeRecord.DataCounts[0])
		{
			ShowChallengeSucessUI(false);
		}
		else
		{
			ShowChallengeSucessUI(true);
		}
		StartCoroutine("ShowReword");
	}
	
	IEnumerator ShowReword(){
		yield return new WaitForSeconds(2.5f);
		challengeReward = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_CHALLENGEREWARD) as GUIChallengeReward;
		challengeReward.Show();
		// The final count is sent after the reward panel is shown.
		challengeReward.SetData(m_CurDataCount);
	}

}
