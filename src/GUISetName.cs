/*
 * Shows a nickname prompt that is built once and reused. Confirming checks that the name is not
 * empty, contains no sensitive word and that the network is reachable, then sends a create-role
 * request. Cancel destroys the panel.
 */
using UnityEngine;

public class GUISetName : GUIBase
{
	private UILabel m_labName;
	
	public GUISetName(GUIManager gui) : base(gui,GUI_DEFINE.GUIID_SETNAME,GUILAYER.GUI_PANEL)
	{
	}
	
	public override void Show()
	{
		base.Show();
		if (m_cGUIObject == null)
		{
			Object obj = Resources.Load("UI/UI_SETNAME");
			m_cGUIObject = Object.Instantiate(obj) as GameObject;
			Transform tran = m_cGUIObject.transform;
			tran.parent = GameObject.Find("UI Root").transform;
			tran.localPosition = Vector3.zero;
			tran.localScale = Vector3.one;
			
			Transform trans = tran.FindChild("window/name/Label");
			m_labName = trans ? trans.GetComponent<UILabel>() : null;
			
			trans = tran.FindChild("window/btn");
			UIButton button = trans ? trans.GetComponent<UIButton>() : null;
			if (button)
			{
				EventDelegate.Add(button.onClick,SetName);
			}
			
			trans = tran.FindChild("window/btn_cancel");
			button = trans ? trans.GetComponent<UIButton>() : null;
			if (button)
			{
				EventDelegate.Add(button.onClick,OnBack);
			}
		}
	}
	
	/// <summary>
	/// 设置外号
	/// </summary>
	private void SetName()
	{
		SoundController.Play((int)SoundEffectType.SoundClick);
		
		if (string.IsNullOrEmpty(m_labName.text))
		{
			GUITips.ShowInfo("昵称不能为空!",2,null);
			return;
		}
		
		var allSensitiveWords = Game.Base.Singleton<PlayerNameSensitiveWordTableManager>.GetInstance().GetAll();
		// A name that contains any sensitive word anywhere in it is rejected.
		foreach (var data in allSensitiveWords)
		{
			if(m_labName.text.Contains(data.SensitiveWord))
			{
				GUITips.ShowInfo("昵称不能包含敏感词汇,请重新输入!",2,null);
				return;	
			}
		}
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GUITips.ShowInfo("无法连接到互联网,请检查当前的网络设置!",2,null);
			return;
		}
		
		// Shows the waiting indicator before connecting, opening a connection only when none
		// exists, and then sends the name with the leading parameter 1.
		GUIMainMono.WaitShow(true); 
		if (!NetConnect.IsConnect())
		{
			NetConnect.CreateConnect();
		}
		object[] objParams = new object[2]{1,m_labName.text};
		Net.SendReq((int)EM_CSCOMMAND.C2S_CREATEROLEREQ, NetRequest.CreateRoleReq,objParams);
	}
	
	/// <summary>
	/// 返回
	/// </summary>
	private void OnBack()
	{
		SoundController.Play((int)SoundEffectType.SoundClick);
		Destory();
	}
	
	/// <summary>
	/// 保存本地数据，昵称上传到服务器有延迟，此处使用本地延迟存储
	/// </summary>
	public void SaveName()
	{
		GameSetting.s_strUserName = m_labName.text;
		GameSetting.SaveUserName();
	}
	
	public override void Destory()
	{
		base.Destory();
		m_labName = null;
	}
	
	public override bool Update()
	{
		return base.Update();
	}
}
