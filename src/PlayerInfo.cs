/*
 * Each item is one hero button on the continue panel. InitInfo stores the index and owning panel
 * and sets the button sprite to "<index>_1". A click tells Player to IgnoreUseItem, then passes
 * the index to SelectThisPlayer.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	[HideInInspector]
	public int playerIndex;
	[HideInInspector]
	public GUIContinueRun G_run;

	private UIButton selectBtn;
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	public void InitInfo(int playeIndex,GUIContinueRun run){
		playerIndex=playeIndex;
		G_run=run;
		selectBtn=this.gameObject.GetComponent<UIButton>();
		// Each InitInfo call adds another handler.
		EventDelegate.Add(selectBtn.onClick,SelectThis);
		selectBtn.normalSprite=playerIndex.ToString()+"_1";
	}
	
	private void SelectThis(){
		GameObject.Find("Player").SendMessage ("IgnoreUseItem",SendMessageOptions.DontRequireReceiver);
		G_run.SelectThisPlayer(playerIndex);
	}
	
	
}
