/*
 * On Start, sends the selected hero IDs to the object named "Player". Two seconds later it tells
 * that object to start the game and destroys this object.
 */
using UnityEngine;

public class StartGameViewControll : MonoBehaviour {

    //摄像机相对位置

    public Transform CreateCactorTrans;
    public Transform cameraTrans;

	// Use this for initialization
	void Start () 
    {
        this.Invoke("DestoryThis", 2f);
        int[] arrHeroId = GameSetting.s_arrHeroSelect;
        GameObject.Find("Player").SendMessage("InitCactorType",arrHeroId,SendMessageOptions.DontRequireReceiver);
	}

    public void DestoryThis()
    {
        GameObject.Find("Player").SendMessage("StartGameByUiScene", SendMessageOptions.DontRequireReceiver);

        GameObject.Destroy(this.gameObject);
    }

}
