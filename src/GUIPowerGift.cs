/*
 * Runs a single-product power gift popup that pays with code "006". It uses the same
 * static-instance, pay-lock and hero re-show pattern as the overflow gift, but has no type sprite.
 * This popup hides itself before re-showing the hero.
 */
using UnityEngine;

public class GUIPowerGift : MonoBehaviour
{
	private MainApp.PayCallBack	m_delBuyCallBack;
	
	private static GUIPowerGift	ms_this;
	
	private GameObject			m_cMain;
	
	void Awake()
	{
		ms_this = this;

		Transform	t = transform;
		
		Transform	temp = t.FindChild("btn_back");
		UIButton	b = temp ? temp.GetComponent<UIButton>() : null;
		if(b)
		{
			EventDelegate.Add(b.onClick, OnBack);
		}

		temp = t.parent.FindChild("UI_MAIN");
		m_cMain = temp ? temp.gameObject : null;
		

		temp = t.FindChild("btn_buy");
		temp.localPosition = new Vector3(0, 300 - UIData.ScrrenHeight/2, 0);
		b = temp ? temp.GetComponent<UIButton>() : null;
		if(b)
		{
			EventDelegate.Add(b.onClick, OnBuy);
		}
		// Hiding comes after ms_this is set, so the static Show can reopen this popup later.
		this.gameObject.SetActive(false);
	}
	
	void OnBack()
	{
		// 音效
		SoundController.Play((int)SoundEffectType.SoundClick);
		
		if(MainApp.s_bPay)
		{
			return;
		}
		this.gameObject.SetActive(false);
		if(m_cMain.activeSelf)
		{
			GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0]-1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(true);
		}
		else if( (GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole).IsShow())
		{
			GUIMainMono.m_arrHero[(GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole).SelectRole-1, 0].SetActive(true);
		}
	}

	void OnBuy()
	{
		// 音效
		SoundController.Play(0);
		
		if(MainApp.s_bPay)
		{
			return;
		}
		MainApp.s_bPay = true;
		GameSetting.CallPay("006");
		// MainApp.s_bPay stays set from here, so further buy or back clicks return early.
		MainApp.s_delPayCallBack  = m_delBuyCallBack;
	}
	
	
	private void _Show(MainApp.PayCallBack callback)
	{
		
		m_delBuyCallBack = callback;
		
		this.gameObject.SetActive(true);

	}

	public static void Show(MainApp.PayCallBack callback)
	{
		// Calls made before Awake are ignored.
		if(ms_this != null)
		{
			ms_this._Show(callback);
		}
	}
}
