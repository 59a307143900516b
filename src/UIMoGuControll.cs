/*
 * Moves this object back and forth between two points fixed at Start, 1 to 10 units below and
 * above it. After a random 1–5 second delay, MoveDow and MoveUp start each other on completion,
 * and each move takes 10–30 seconds.
 */
using UnityEngine;

public class UIMoGuControll : MonoBehaviour {

    Vector3 downPos;
    Vector3 upPos;

	// Use this for initialization
	void Start () 
    {
        downPos = transform.position - new Vector3(0, Random.Range(1f,10f), 0);
        upPos = transform.position + new Vector3(0, Random.Range(1f, 10f), 0);

        this.Invoke("MoveDow", Random.Range(1f,5f));
	}

    void MoveDow()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", downPos, "time", Random.Range(10f, 30f), "oncomplete", "MoveUp"));
    }

    void MoveUp()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", upPos, "time", Random.Range(10f, 30f), "oncomplete", "MoveDow"));
    }
}
