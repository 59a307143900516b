/*
 * Makes a sprite blink forever: each Shark call flips direction, tweens alpha over 0.5 seconds and
 * calls itself again when the tween finishes.
 */
using UnityEngine;

/// <summary>
/// 通关界面最高分闪动值
/// </summary>
public class SpriteEffectLight : MonoBehaviour 
{
	private bool m_bFadeOut = true;
	
	void Start () 
	{
	}
	
	/// <summary>
	/// 闪烁动态设置
	/// </summary>
	public void Shark()
	{
		TweenAlpha ta = NGUITools.AddMissingComponent<TweenAlpha>(gameObject);
		// m_bFadeOut starts true, so the first call flips it and fades in from 0 to 1.
		m_bFadeOut = !m_bFadeOut;
		ta.from = m_bFadeOut ? 1 : 0;
		ta.to = m_bFadeOut ? 0 : 1;
		ta.duration = 0.5f;
		ta.AddOnFinished(delegate() 
		{
			Shark();
		});
		
		ta.ResetToBeginning();
		ta.enabled = true;
		ta = null;
	}
}
