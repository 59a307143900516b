/*
 * After 0.1 s, tweens the object over 5 s to a random local offset (x +250 to 350, y +300, z ±40)
 * while rotating to ±180 on x and y; an object named Obstacle_ 37 also stops its bullet spawning.
 */
using UnityEngine;

public class NpcMoveController : MonoBehaviour
{
	void Start ()
    {
        Invoke("Move", 0.1f);

        if(transform.name.Equals("Obstacle_ 37"))
        {
            gameObject.GetComponent<FireBulletControll>().StopCreateBullet();
        }
	}

    private void Move()
    {
        Vector3 pos = transform.localPosition + new Vector3(Random.Range(250f, 350f), 300, Random.Range(0, 2) == 0 ? 40 : -40);
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 5f, "islocal", true));

        Vector3 rot = new Vector3(Random.Range(0, 2) == 0 ? 180 : -180, Random.Range(0, 2) == 0 ? 180 : -180, 0);
        iTween.RotateTo(gameObject, rot, 5);
    }
}
