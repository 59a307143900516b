/*
 * Shows the end-of-run result panel. SetData opens it with the run's score and gold, stores a new
 * high score if there is one, and fills the hero bonus labels. Update then runs a per-frame state
 * machine: it counts distance and gold up from zero, counts the high score from the old record to
 * the new one, and ends with a pulse of the high-score label. The panel and a 3D hero model are
 * built on the first show and reused after that. The hero is hidden while tips, payments or
 * closing tweens run. The play, back and double-gold buttons all do nothing while MainApp.s_bPay
 * is set.
 */
using UnityEngine;

public class GUIReward : GUIBase
{
	/// <summary>
	/// 通关状态
	/// </summary>
	private enum GUI_STATE
	{
		Normal = 0,

		Start1,
		ScoreStep1,
		ScoreStep2,
		HighScore1,			
		HighScore2,
		end1,
		end2
	}
		
	private GUI_STATE m_step;
	/// <summary>
	/// Holds the current count-up value during the score states; in end2 it holds the time the
	/// pulse started.
	/// </summary>
	private float m_temp;
	private float m_temp1;
	
	/// <summary>
	/// Time.time at which the current count-up began; elapsed time from here drives m_temp.
	/// </summary>
	private float m_stempTime;
	
	//动画播放时间
	private float m_duratime = 1f;
	
	private SpriteEffectLight m_effect;
	private UILabel m_labHighScore;
	private UILabel m_labDis;
	private UILabel m_labGold;
	
	private int m_dis;
	private int m_gold;
	/// <summary>
	/// High score as it was before SetData, kept so the high-score count-up can start from it.
	/// </summary>
	private int m_OldHighScore;
	
	private GameObject m_cHero;
	private GameObject m_cDoubleGold;

	Vector3 m_vecHeroPosition = new Vector3(-0.65f, -0.33f, 3.77f);
	Vector3 m_vecHeroRotation = new Vector3(13.4f, 170.8f, 0.0f);
	
	private GameObject m_cGoldAdd;
	private UILabel m_labGoldAdd;
	private UILabel m_labScoreAdd;
	
	public GUIReward(GUIManager gui) : base(gui, GUI_DEFINE.GUIID_REWARD, GUILAYER.GUI_PANEL)
	{
		
	}

	public override void Initialize()
	{
		base.Initialize();
	}
	/// <summary>
	/// Calls base.Show() first, then builds the prefab hierarchy only when m_cGUIObject is still
	/// null, so later shows reuse the same labels, buttons and hero.
	/// </summary>
	protected override void InitGUI()
	{
		base.Show();
		if (m_cGUIObject == null)
		{
			Object obj = Resources.Load("UI/UI_REWARD");
			m_cGUIObject = Object.Instantiate(obj) as GameObject;
			Transform tran = m_cGUIObject.transform;
			tran.parent = GameObject.Find("UI Root").transform;
			tran.localPosition = Vector3.zero;
			tran.localScale = Vector3.one;
			
			Transform trans = tran.FindChild("window/lab_dis/num");
			m_labDis = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/lab_gold/num");
			m_labGold = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/btn_play");
			UIButton button = trans ? trans.GetComponent<UIButton>() : null;
			if (button)
			{
				// During the beginner guide the play and double-gold buttons are hidden instead of
				// wired.
				if(GameSetting.s_bUINewGuide)
				{//进入新手引导的时候屏蔽一些按钮
					trans.gameObject.SetActive(false);
				}else
				{
					EventDelegate.Add(button.onClick,OnPlay);
				}
			}
			trans = tran.FindChild("window/btn_double");
			m_cDoubleGold = trans ? trans.gameObject : null;
			if (m_cDoubleGold)
			{
				// Once double gold has been bought the button is hidden for good.
				if(GameSetting.s_bDoubleGold)
				{
					m_cDoubleGold.SetActive(false);
				}
				else
				{
					button = trans ? trans.GetComponent<UIButton>() : null;
					if (button)
					{
						if(GameSetting.s_bUINewGuide)
						{//进入新手引导的时候屏蔽一些按钮
							trans.gameObject.SetActive(false);
						}else
						{
							EventDelegate.Add(button.onClick,ClickDoubleGold);
						}
					}
				}
			}
			trans = tran.FindChild("window/btn_back");
			button = trans ? trans.GetComponent<UIButton>() : null;
			if (button)
			{
				EventDelegate.Add(button.onClick,OnBack);
			}
			trans = tran.FindChild("window/bg2/Sprite");//读取大图
			m_effect = NGUITools.AddMissingComponent<SpriteEffectLight>(trans.gameObject);
			trans = tran.FindChild("window/bg2/Label");
			m_labHighScore = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/lab_gold/add/Label");
			m_labGoldAdd = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/lab_dis/add/Label");
			m_labScoreAdd = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/lab_gold/add");
			m_cGoldAdd = trans ? trans.gameObject : null;
			
			// Builds the prefab path from both selected-hero indices, so hero 2 with variant 1
			// loads "ACTOR/2_1"; the model stays inactive until the window tween finishes.
			Object objHero = Resources.Load("ACTOR/" + GameSetting.s_arrHeroSelect[0] + "_" + GameSetting.s_arrHeroSelect[1]);
			m_cHero = Object.Instantiate(objHero) as GameObject;
			Transform trans3 = m_cHero.transform;
			trans3.parent = GameObject.Find("3D").transform;
			trans3.localPosition = m_vecHeroPosition;
			trans3.localRotation = Quaternion.Euler(m_vecHeroRotation);
			trans3.localScale = new Vector3(0.06f, 0.06f, 0.06f);		
			trans3.GetComponent<Animator>().applyRootMotion = false;
			m_cHero.SetActive(false);	
			trans = m_cGUIObject.transform.FindChild("bg");
			UITexture bgTexture = trans ? trans.GetComponent<UITexture>() : null;
			if (bgTexture)
			{
				// Stretches the background texture to the screen size stored in UIData.
				bgTexture.width = UIData.ScreenWidth;
				bgTexture.height = UIData.ScrrenHeight;
			}
			tran = null;
			trans = null;
			button = null;
			objHero = null;
			bgTexture = null;
		}
		m_cGUIObject.SetActive(true);
		// Passes this panel's Show and Hiden to the top bar.
		GUITopMono.TopShow(Show, Hiden);
		Debug.Log(GameSetting.s_arrHeroSelect[0] + "    " + GameSetting.s_arrHeroSelect[1]);
		// Pops the window in from scale zero and only then shows the hero, so the model does not
		// appear over a half-grown window.
		TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
		ts.from = Vector3.zero;
		ts.to = Vector3.one;
		ts.duration = 0.3f;
		ts.AddOnFinished(delegate()
		                 {
			m_cHero.SetActive(true);
		});
		EventDelegate.Remove(ts.onFinished, delegate()
		                     {
			m_cHero.SetActive(true);
		});
		ts = null;
	}
	
	public override void Show()
	{
		InitGUI();
		// DontRequireReceiver means a missing handler on these objects raises no error.
		GameObject.Find("SoundManager").SendMessage("PlayRewardMusic", SendMessageOptions.DontRequireReceiver);//游戏音乐道具回调
		GameObject.Find("Player").gameObject.SendMessage("CcallPauseGame", SendMessageOptions.DontRequireReceiver);
		
	}
	
	private void OnBack()
	{
		if (MainApp.s_bPay) return;
		SoundController.Play((int)SoundEffectType.SoundClick);
		GUITopMono.Hiden();
		m_cHero.SetActive(false);
		// Reuses the window's TweenScale, so ResetToBeginning and enabled are needed to replay it,
		// this time shrinking. The scene change waits for the tween to finish.
		TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
		ts.from = Vector3.one;
		ts.to = Vector3.zero;
		ts.duration = 0.3f;
		ts.AddOnFinished(delegate()
		                 {
			Debug.Log("play again");
			m_cHero.SetActive(false);
			iTween.Stop();
			GUITopMono.s_deleCallBack = null;
			GameInfo.ScenceName = "GUIScene";
			Application.LoadLevel("SenceLoading");
		});
		ts.ResetToBeginning();
		ts.enabled = true;	
		ts = null;
	}
	
	private void ClickDoubleGold()
	{
		if (MainApp.s_bPay) return;
		Debug.Log("10元购买双倍金币");
		// Already bought: just hide the button and skip the payment.
		if (GameSetting.s_bDoubleGold)
		{
			m_cDoubleGold.SetActive(false);
			return;
		}
		m_cHero.SetActive(false);
		// Sets the payment-pending flag so every button handler here returns early. The callback
		// hides the button and saves the purchase only on success, and it shows the hero again in
		// either case.
		MainApp.s_bPay = true;
		GameObject.Find("UI Root").GetComponent<MainApp2>().BuyDoubleCoin();
		GameSetting.CallPay("003");
		MainApp2.s_delPayCallBack = delegate(bool flag) 
		{
			if (flag)
			{
				m_cDoubleGold.SetActive(false);
				GameSetting.s_bDoubleGold = true;
				GameSetting.SaveDoubleGold();
			}
			m_cHero.SetActive(true);
		};
		
	}
	
	private void OnPlay()
	{
		if (MainApp.s_bPay) return;
		// With no power left, a tip offers a way out. Confirming destroys this panel and goes to
		// the loading scene aimed at GUIScene; declining only shows the hero again.
		if (GameSetting.s_iPowerNumber < 1)
		{
			Debug.Log("Power is not enough!");
			SoundController.Play(1);
			m_cHero.SetActive(false);
			GUITips.ShowInfo("体力不足,快去商店购买吧!",2,		                  
			                 delegate(bool flag)
			                 {
				if (flag)
				{
					Destory();
					GUITopMono.s_deleCallBack = null;
					GameInfo.ScenceName = "GUIScene";
					Application.LoadLevel("SenceLoading");
				}else
				{
					m_cHero.SetActive(true);
				}
			});
			return;
		}
		SoundController.Play((int)SoundEffectType.SoundClick);
		
		// Restarts the countdown at 1800 only when power was full before this play, so plays made
		// while already below the maximum do not reset it.
		if (GameSetting.s_iPowerMax == GameSetting.s_iPowerNumber)
		{
			GameSetting.s_fCountDown = 1800.0f;
		}
		GameSetting.s_iPowerNumber--;
		GameSetting.SavePowerNumber();
		
		GameInfo.ReLiveTimes = 1;
		
		Debug.Log(GameSetting.s_iPowerMax + "  " + GameSetting.s_iPowerNumber + "   " + GameInfo.ReLiveTimes);
	
		Application.LoadLevel("Scene_1");
	}
	
	public void SetData(int score,int gold)
	{
		// Show runs before any label is used, because the labels only exist after InitGUI.
		Show();
		m_dis = score;
		m_gold = gold;
		// Captures the old record before it may be overwritten, so the high-score count-up has a
		// starting value.
		m_OldHighScore = GameSetting.s_iMaxScore;
		m_labHighScore.text = m_OldHighScore.ToString();
		if (score > GameSetting.s_iMaxScore)
		{
			GameSetting.s_iMaxScore = score;
			GameSetting.SaveMaxScore();
			// Starts the looping flash on the high-score sprite only when the run beats the
			// record.
			m_effect.Shark();
		}
		m_step = GUI_STATE.Start1;
		// For this hero the gold bonus is (variant index + 1) * 5, so variant 2 shows "15%"; for
		// other heroes the gold bonus line is hidden.
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.NINJA)
		{//珊瑚娃娃角色
			m_cGoldAdd.SetActive(true);
			m_labGoldAdd.text = (((GameSetting.s_arrHeroSelect[1] + 1) * 5)).ToString() + "%";
		}else
		{	
			m_cGoldAdd.SetActive(false);
		}
		// Reads the hero's properties with variant 0 whatever variant is selected, so ScoreLevel
		// comes from the base entry.
		HeroProperty heroP = GameSetting.GetHeroProperty(new int[2]{GameSetting.s_arrHeroSelect[0],0});
		if (GameSetting.s_arrHeroSelect[0] == (int)EPlayerHero.THIEF)
		{//柚子娃娃比较另类 
			// This hero adds 5, 10 or 15 points for variants 0, 1 and 2. For ScoreLevel 2 with
			// variant 1 that gives 2*5+10 = "20%". Any other variant leaves the label text as it
			// was.
			if (GameSetting.s_arrHeroSelect[1] == 0)
			{
				m_labScoreAdd.text = (heroP.ScoreLevel * 5 + 5).ToString() + "%";
			}else if (GameSetting.s_arrHeroSelect[1] == 1)
			{
				m_labScoreAdd.text = (heroP.ScoreLevel * 5 + 10).ToString() + "%";
			}else if (GameSetting.s_arrHeroSelect[1] == 2)
			{
				m_labScoreAdd.text = (heroP.ScoreLevel * 5 + 15).ToString() + "%";
			}
		}else
		{
			m_labScoreAdd.text = (heroP.ScoreLevel * 5).ToString() + "%";
		}
	}
	
	/// <summary>
	/// Runs the base cleanup, drops the label references and destroys the hero model at once,
	/// because the model lives outside the panel's own object.
	/// </summary>
	public override void Destory()
	{
		base.Destory();
		m_labDis = null;
		m_labGold = null;
		m_labHighScore = null;
		if (m_cHero)
		{
			Object.DestroyImmediate(m_cHero);
		}
		
	}
	
	public override void Hiden()
	{
		// m_cHero is created in the same block as m_cGUIObject, so a non-null panel implies a hero
		// to hide.
		if (m_cGUIObject != null)
		{
			m_cGUIObject.SetActive(false);
			m_cHero.SetActive(false);
		}
		base.Hiden();
	}
	
	public override bool Update ()
	{
		// The animation only advances while the panel is shown; a hidden panel pauses at its
		// current step.
		if (m_bShow)
		{
			switch(m_step)
			{
			case GUI_STATE.Normal:
				break;
				
			case GUI_STATE.Start1:
				m_labDis.text = "0";
				m_labGold.text = "0";
				m_stempTime = Time.time;
				m_step++;
				break;
			case GUI_STATE.ScoreStep1:
				// Gold uses the same elapsed time as distance, so both reach their totals
				// together. Each count-up step takes two frames because ScoreStep1 and ScoreStep2
				// alternate.
				m_temp = (Time.time - m_stempTime) * m_dis /m_duratime;
				m_temp1 = (Time.time - m_stempTime) * m_gold /m_duratime;
				m_step++;
				break;
			case GUI_STATE.ScoreStep2:
				m_labDis.text = ((int)m_temp).ToString();
				m_labGold.text = ((int)m_temp1).ToString();
				// Only distance decides the end of the count-up, and both labels then snap to
				// their exact totals. A distance of 0 ends on the first tick.
				if (m_temp >= m_dis)
				{
					m_labDis.text = m_dis.ToString();
					m_labGold.text = m_gold.ToString();
					m_temp = 0.0f;
					m_temp1 = 0.0f;
					m_stempTime = Time.time;
					m_step ++;
				}
				else
				{
					m_step -= 1;
				}
				break;
			case GUI_STATE.HighScore1:
				// The count-up starts from the old high score. If no record was set, the
				// difference is 0, so m_temp stays 0 and the next state ends on its first tick.
				m_temp = (Time.time - m_stempTime) * (GameSetting.s_iMaxScore - m_OldHighScore )/m_duratime;
				m_step++;
				break;
			case GUI_STATE.HighScore2:
				m_labHighScore.text = (m_OldHighScore + (int)m_temp).ToString();
				// Greater-or-equal, like the distance check, so a difference of 0 ends at once.
				if (m_temp >= GameSetting.s_iMaxScore - m_OldHighScore)
				{
					m_labHighScore.text = GameSetting.s_iMaxScore.ToString();
					m_temp = 0.0f;
					m_step ++;
				}
				else
				{
					m_step -= 1;
				}
				break;
			case GUI_STATE.end1:
				TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_labHighScore.gameObject);
				ts.from = Vector3.one;
				ts.to = new Vector3(1.5f,1.5f,1.5f);
				ts.duration = 0.15f;
				// m_temp is reused as a timestamp so end2 can wait out the 0.15 second grow before
				// shrinking back.
				m_temp = Time.time;
				m_step ++;
				break;
			case GUI_STATE.end2:
				if (Time.time - m_temp > 0.15f)
				{
					TweenScale ts1 = NGUITools.AddMissingComponent<TweenScale>(m_labHighScore.gameObject);
					ts1.from = new Vector3(1.5f,1.5f,1.5f);
					ts1.to = Vector3.one;
					ts1.duration = 0.15f;
					
					ts1.ResetToBeginning();
					ts1.enabled = true;
					// This moves m_step past end2, a value no case handles, so the sequence stays
					// idle until SetData sets Start1 again.
					m_step ++;
				}		
				break;
			}
			
		}	
		return base.Update();
	}
	
	
	public override bool LateUpdate ()
	{
		return base.LateUpdate();
	}
}
