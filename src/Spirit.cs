/*
 * Attaches an integer id to a game object as a component.
 */
using UnityEngine;

public class Spirit : MonoBehaviour {
	public int iId;
	
}
