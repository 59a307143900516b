/*
 * Shows a red on-screen frame rate. Update counts frames, and once more than updateInterval (0.5
 * s) of real time has passed it sets fps to frames divided by the elapsed time, so 26 frames over
 * 0.52 s shows 50.00.
 */
using System;
using UnityEngine;

[Serializable]
public class FPS : MonoBehaviour
{

	public float updateInterval;

	private double lastInterval;

	private int frames;

	private float fps;

	public FPS ()
	{
		this.updateInterval = 0.5f;
	}

	public void Start ()
	{
		this.lastInterval = Time.realtimeSinceStartup;
		this.frames = 0;
	}

	public void OnGUI ()
	{
		GUI.skin.label.normal.textColor = new Color (1f, 0f, 0f, 1f);
		GUILayout.Label ("  FPS : " + this.fps.ToString ("f2"), new GUILayoutOption[0]);
	}

	public void Update ()
	{
		this.frames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup > this.lastInterval + this.updateInterval) {
			this.fps = (float)(this.frames / (realtimeSinceStartup - this.lastInterval));
			this.frames = 0;
			this.lastInterval = realtimeSinceStartup;
		}
	}
}
