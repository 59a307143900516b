/*
 * Hides the child named "2006" 0.8 seconds after Start through a delayed call to ShowFire2.
 */
using UnityEngine;

public class FireMamager : MonoBehaviour {

    private GameObject fire1;
	// Use this for initialization
	void Start () 
    {
        fire1 = transform.FindChild("2006").gameObject;

        this.Invoke("ShowFire2", 0.8f);
	}

    void ShowFire2()
    {
        fire1.SetActive(false);
    }
}
