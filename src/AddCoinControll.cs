/*
 * Shows a "+N" coin sprite that slides to a local point, grows, then destroys its own GameObject.
 * Init starts the whole chain, and each iTween stage names the next method as its oncomplete
 * callback.
 */
using UnityEngine;
public class AddCoinControll : MonoBehaviour 
{
    private Vector3 targetTransPos;//要移动的目标位置
    private UISprite m_Spr;

    public void Init(int addCount,GameObject msgObj)
    {
        m_Spr = transform.FindChild("Count").GetComponent<UISprite>();
        targetTransPos = new Vector3(30f,50f,0);
        // The sprite name is built from the count, so adding 5 looks up a sprite named "+5" in the
        // atlas.
        m_Spr.spriteName = "+" + addCount;
        m_Spr.MakePixelPerfect();

        StartMove();
    }

    private void BiggerEff()
    {
        // Callbacks are passed by name as strings, so renaming UpdateColor or DestoryThisObj
        // breaks this stage.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 1f, "onupdate", "UpdateColor", "time", 0.4f, "oncomplete", "DestoryThisObj"));
    }
    //更新当前的大小
    private void UpdateColor(float scale)
    {
        this.transform.localScale = new Vector3(scale, scale, scale);
    }

    //开始插值移动物体(当前位置，目标位置)
    private void StartMove()
    {
         iTween.MoveTo(gameObject,
            iTween.Hash("position", targetTransPos, "time", 0.3f,"islocal",true, "oncomplete", "BiggerEff"));
    }

    //销毁自己
    private void DestoryThisObj()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }

}
