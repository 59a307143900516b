/*
 * Plays this object's Animation after a random delay of 0 to 2 seconds.
 */
using UnityEngine;

public class NpcAnimControll : MonoBehaviour
{
    private Animation anim;
	void Start ()
    {
        anim = gameObject.GetComponent<Animation>();
        Invoke("PlayAnim",Random.Range(0f, 2f));
	}
	
	void PlayAnim ()
    {
        anim.Play();
	}
}
