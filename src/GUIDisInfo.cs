/*
 * Slides a hint panel in from the left, holds it for two seconds, then slides it back out. One
 * TweenPosition moves between m_vecStart and m_vecEnd. ShowInfo plays this with the label as it
 * stands. ShowDis plays it only when the distance passes the next milestone.
 */
using UnityEngine;
using System.Collections;

public class GUIDisInfo : MonoBehaviour
{
	private TweenPosition m_tweenposition;
	
	private UILabel m_labDis;
	
	private Vector3 m_vecStart = new Vector3(-650, UIData.ScrrenHeight / 2 - 300, 0);
	private Vector3 m_vecEnd = new Vector3(-140, UIData.ScrrenHeight / 2 - 300, 0);
	
	private int m_Dis = 0;

	void Awake()
	{
		Transform t = transform;
		
		Transform temp = t.FindChild("Label");
		m_labDis = temp ? temp.GetComponent<UILabel>() : null;
		
		m_tweenposition = t ? t.GetComponent<TweenPosition>() : null;
		
		m_tweenposition.enabled = false;
		
		// The panel waits at the start point, off to the left, until a show call tweens it in.
		t.localPosition = m_vecStart;
		
		m_Dis = 0;
	}

	public void ShowDis(int dis)
	{
		// Steps are 500 below 3100 and 1000 from there, one step per call. With m_Dis 0, dis 620
		// shows 500, then dis 900 returns early. A jump to 1600 still shows only 500.
		if (dis < 3100)
		{
			if (dis - m_Dis < 500)
			{
				return;
			}
			else
			{
				m_Dis += 500;
			}
		}
		else
		{
			if (dis - m_Dis < 1000)
			{
				return;
			}
			else
			{
				m_Dis += 1000;
			}
		}
		
		m_labDis.text = m_Dis.ToString();
		
		m_tweenposition.from = m_vecStart;
		m_tweenposition.to = m_vecEnd;
		m_tweenposition.ResetToBeginning();
		m_tweenposition.enabled = true;

		// The earlier hint's slide-out is dropped, so the new one stays its full two seconds.
		StopAllCoroutines();
		StartCoroutine(CallBack());
	}
	
	
	public void ShowInfo()
	{
		m_tweenposition.from = m_vecStart;
		m_tweenposition.to = m_vecEnd;
		m_tweenposition.ResetToBeginning();
		m_tweenposition.enabled = true;
		
		StartCoroutine (CallBack());
		
	}
	
	/// <summary>
	/// Runs after the two-second Wait, then swaps from and to so the same tween plays the panel
	/// back out.
	/// </summary>
	IEnumerator CallBack()
	{
		yield return StartCoroutine (Wait());
		
		m_tweenposition.from = m_vecEnd;
		m_tweenposition.to = m_vecStart;
		m_tweenposition.ResetToBeginning();
		m_tweenposition.enabled = true;
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (2);
	}
	
}
