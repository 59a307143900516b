/*
 * Slides this object 2 along x and back forever with iTween.
 */
using UnityEngine;
	
public class MoveSample : MonoBehaviour {
		
	void Start () {
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
