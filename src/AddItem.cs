/*
 * Lets an item placed in a level register itself, after a random delay, with the
 * UnStaticObstacleControll on its parent or grandparent. The list it joins is chosen from the type
 * set in the Inspector.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// Each value maps to exactly one UnStaticObstacleControll registration call in AddThisObj's
/// switch.
/// </summary>
public enum ItemTypeC
{
    coin,
    bullet,
    rock,
    shiRenHua,
    tree,
    rockMonster,
    rockTurnDown,
    thorn
}

public class AddItem : MonoBehaviour 
{
    public ItemTypeC type;
    private UnStaticObstacleControll unStatic;

    private void Start()
    {
        // The coroutine is started by name, so the method must keep the name StartInitTrans.
        StartCoroutine("StartInitTrans");
    }
    //开始执行初始化坐标数据
    private IEnumerator StartInitTrans()
    {
        // The delay is drawn between 0 and 2 seconds, so items placed together register at
        // different times.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 2f));
        // The parent is tried first, and the grandparent only when the parent lacks the component.
        // If neither has it, the item is never registered.
        if (null != transform.parent.GetComponent<UnStaticObstacleControll>())
        {
            unStatic = transform.parent.GetComponent<UnStaticObstacleControll>();
        }
        else
        {
            unStatic = transform.parent.parent.GetComponent<UnStaticObstacleControll>();
        }
        if (null != unStatic)
        {
            AddThisObj(type);
        }
    }
    //添加这个类型的物品
    private void AddThisObj(ItemTypeC itemType)
    {
        switch (itemType)
        {
            case ItemTypeC.coin: unStatic.AddCoinList(gameObject); break;
            case ItemTypeC.bullet: unStatic.AddBulletList(gameObject); break;
            case ItemTypeC.rock: unStatic.AddRockList(gameObject); break;
            case ItemTypeC.shiRenHua:
                {
                    // Before registering, this type reshapes its child named "Collider": it is
                    // moved to local (0, 8, 0) and the box becomes 5 by 20 by 18.
                    BoxCollider aCollider = transform.Find("Collider").GetComponent<BoxCollider>();
                    aCollider.transform.localPosition = new Vector3(0, 8, 0);
                    aCollider.size = new Vector3(5, 20, 18);
                    unStatic.AddShiRenHuaList(gameObject);
                }
                break;
            case ItemTypeC.tree: unStatic.AddTreeList(gameObject); break;
            case ItemTypeC.rockMonster: unStatic.AddRockMonster(gameObject); break;
            case ItemTypeC.rockTurnDown: unStatic.AddRockTurnDown(gameObject); break;
            case ItemTypeC.thorn: unStatic.AddThornList(gameObject); break;
        }
    }

}
