using UnityEngine;

public class TrunAround : MonoBehaviour {

    public Vector3 direction;
	
	// Update is called once per frame
	void Update () 
    {
        // Turns every other frame, so at 60 fps, (0,0,3) gives 90 degrees per second.
        if (Time.frameCount % 2 == 0)
        {
            transform.Rotate(direction);
        }
	}
}
