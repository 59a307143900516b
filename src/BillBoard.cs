/*
 * Turns this object to share the main camera's rotation, checking only every fifth frame.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour 
{
    private Quaternion direction = new Quaternion(); //使ＵＩ永远显示在屏幕的方向
	private Transform m_TargetCamera;

	// Use this for initialization
	void Start () 
	{
        direction = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update () 
	{
        //优化：每5帧执行一次
        if(Time.frameCount % 5 == 0)
        {
            // The camera is looked up by the MainCamera tag until one is found. The frame that
            // finds it does not rotate yet, so rotation starts on the next frame whose number is a
            // multiple of 5.
            if (null == m_TargetCamera)
            {
                GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                if (null != mainCamera)
                {
                    m_TargetCamera = mainCamera.transform;
                }
            }
            else
            {
                // With direction left at identity, the result equals the camera rotation.
                transform.rotation = m_TargetCamera.rotation * direction;
            }
        }
	}
}
