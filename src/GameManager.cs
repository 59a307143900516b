/*
 * Owns a single GUIManager, built in the constructor, and forwards Init, Update, LateUpdate and
 * Destory to it. Init runs GAMESET.Init and ResourceManager.Init before the GUI manager's own
 * Init.
 */
using Game.Base;
using UnityEngine;



public class GameManager : Singleton<GameManager>
{
    public GUIManager m_cGUIManager;

    public GameManager()
    {
        m_cGUIManager        = new GUIManager();
    }
    
	public GUIManager GetGUIManager()
	{
		return m_cGUIManager;
	}
    public void Init()
    {
        GAMESET.Init();
        ResourceManager.Init();

        m_cGUIManager.Init();
    }
    
    public void Update()
    {
        m_cGUIManager.Update();
    }

    public void LateUpdate()
    {
        m_cGUIManager.LateUpdate();
    }
    
    public void Destory()
    {
        m_cGUIManager.Destory();
    }
	
	public void OnApplicationQuit()
	{	

	}
	public void OnApplicationPause(bool isPause)
	{		
			
	}
}
