/*
 * Builds, on its first Show, a panel that offers each index still in MainApp2.cruPlayerIndex as a
 * button, so one of them can be picked to resume the run. Show loads the prefab under "UI Root",
 * wires the back button, plays the help hint slide and fills the grid. Each PlayerInfo item calls
 * back SelectThisPlayer. A pick removes that index, tears the panel down and messages the Player
 * and Enemy objects. Backing out calls ShowRelive instead.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUIContinueRun:GUIBase
{
	public UILabel m_TimeNumber;
	private UIButton m_CloseBtn;

	private GameObject root;
	private MainApp2 mainApp;

	private UIGrid playerTransParent;
	private List<PlayerInfo>  playerList;

	private int curIndex;

	public GUIContinueRun(GUIManager gui)
	:base(gui,
	      GUI_DEFINE.GUIID_GUICONTINUERUN,
	      GUILAYER.GUI_PANEL)
	{
	}

	public override void Initialize()
	{
		base.Initialize();
	}

	public override void Show()
	{
		base.Show();
		// The panel is only built while no GUI object exists; a later Show on a live panel keeps
		// the existing list.
		if (m_cGUIObject == null)
		{
			Object prefab = Resources.Load("UI/UI_CONTI_SELECT");
			m_cGUIObject = (Object.Instantiate(prefab)) as GameObject;
			Transform t = m_cGUIObject.transform;
			root=GameObject.Find("UI Root").gameObject;

			mainApp=root.GetComponent<MainApp2>();

			t.parent = root.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;

			m_CloseBtn=t.Find("heroshow/btn_back").GetComponent<UIButton>();
			EventDelegate.Add(m_CloseBtn.onClick,CloseContinueRunMenu);

			m_TimeNumber=t.Find("heroshow/count3").GetComponent<UILabel>();

			playerTransParent=t.Find("heroshow/herolist").GetComponent<UIGrid>();

			//加入帮助提示
			GUIDisInfo disInfo=t.Find("HELPER_INFO").GetComponent<GUIDisInfo>();
			disInfo.ShowInfo();
			
			ShowContinueRunPlayerList();
		
			// Set after every item is parented, so the grid lays out the full list on its next
			// update.
			playerTransParent.repositionNow=true;
		
		}
	}
	
	/// <summary>
	/// 显示玩家选择列表
	/// </summary>
	private void ShowContinueRunPlayerList(){

		playerList=new List<PlayerInfo>();
		GameObject prefab=Resources.Load("UI/UI_HERO_CONTIITEM") as GameObject;
		// One item per entry, so an empty index list leaves only the back button.
		for(int i=0;i<mainApp.cruPlayerIndex.Count;i++){
			GameObject tempObj=(Object.Instantiate(prefab)) as GameObject;
			tempObj.transform.parent=playerTransParent.transform;
			tempObj.transform.localScale=Vector3.one;
			tempObj.GetComponent<PlayerInfo>().InitInfo(mainApp.cruPlayerIndex[i],this);

			playerList.Add(tempObj.GetComponent<PlayerInfo>());
		}
	}

	public void SelectThisPlayer(int index){
		Debug.Log("===="+index);
		curIndex=index;
		ConfirmContinueRun();
	}

	/// <summary>
	/// 关闭继续奔跑选择界面
	/// </summary>
	public void CloseContinueRunMenu(){

		// With no argument, iTween.Stop halts every tween in the scene, not just this panel's.
		iTween.Stop();
		mainApp.ShowRelive();
		//隐藏选择列表
		this.Destory();
	}
	
	
	private void ConfirmContinueRun ()
	{
		// The chosen index leaves the shared list, so a later continue can't offer it again.
		mainApp.cruPlayerIndex.Remove(curIndex);
		iTween.Stop ();
		// mainApp is used before this call because Destory sets it to null.
		Destory ();
		// The chosen index is sent with a second value of 0; this message has no
		// DontRequireReceiver option, unlike the Enemy one.
		GameObject.Find ("Player").gameObject.SendMessage ("InitCactorType",new int[] { curIndex, 0 });
		GameObject.Find ("Enemy").gameObject.SendMessage ("ControllBossPosY",SendMessageOptions.DontRequireReceiver);
	}
	
	
	public override void Destory()
	{
		m_TimeNumber=null;
		root=null;
		mainApp=null;
		playerList=null;
		base.Destory();
	}
	
	public override void Hiden()
	{
		if (m_cGUIObject != null)
		{
			m_cGUIObject.SetActive(false);
		}
		base.Hiden();
	}
	
	public override bool LateUpdate()
	{
		return base.LateUpdate();
	}
}
