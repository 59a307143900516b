/*
 * Holds one drag's start and end points and times, plus the minimum distance and duration it must
 * reach.
 */
using UnityEngine;

[System.Serializable]
public class Swipe {
    public Vector3 	end            = Vector3.zero;
    public float 	endTime;
    public Vector3 	start          = Vector3.zero;
    public float 	startTime;
    public float 	distanceMin    = 3.0f;
    public float 	timeMin        = 0.03f;
}
