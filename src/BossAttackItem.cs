/*
 * Short-lived attack object that removes itself half a second after Start, or earlier once it
 * comes within 20 units of the object named Enemy.
 */
using UnityEngine;

public class BossAttackItem : MonoBehaviour
{
    private Transform enemy = null;

	void Start ()
    {
        enemy = GameObject.Find("Enemy").transform;

        Destroy(gameObject, 0.5f);
	}

    void Update()
    {
        if(null != enemy)
        {
            if(Vector3.Distance(gameObject.transform.position,enemy.position)<=20)
            {
                Destroy(gameObject);
            }
        }
    }
}
