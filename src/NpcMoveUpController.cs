/*
 * Moves the object by (200, 60, 0) over 3 s, then enables its Collider child one second after it
 * arrives.
 */
using UnityEngine;

public class NpcMoveUpController : MonoBehaviour
{
	void Start ()
    {
        Vector3 pos = gameObject.transform.position + new Vector3(200, 60, 0);
        iTween.MoveTo(gameObject, pos, 3);

        Invoke("ShowCollider", 4);
	}
	
    private void ShowCollider()
    {
        transform.FindChild("Collider").gameObject.SetActive(true);
    }
}
