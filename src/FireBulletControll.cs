/*
 * Spawns moving bullets beside this object once the player is near. Every fifth frame Update
 * measures the distance to the object named "Player", found on first need. At 900 units or less it
 * starts CreateBullet after 1 second and then every 2 seconds. startCreate stays true afterwards,
 * so StopCreateBullet ends the firing for good.
 */
using UnityEngine;

public class FireBulletControll : MonoBehaviour {

    private GameObject m_Bullet;

    private bool startCreate=false;
    private Transform playerTrans;

	// Use this for initialization
	void Start () 
    {
        startCreate = false;
	}

    void CreateBullet()
    {
        if (null == m_Bullet)
        {
            // Loaded on the first shot and reused after that.
            m_Bullet = Resources.Load("OBJECT/Obstacle_ 30") as GameObject;
        }
        
        GameObject childGo = (GameObject)GameObject.Instantiate(m_Bullet);

        childGo.transform.parent = this.transform.parent;

        // Both objects share a parent, so the offset (-30,18,0) is in that parent's space.
        childGo.transform.localPosition = this.transform.localPosition+new Vector3(-30,18,0);

        NpcBallControll ballControll = childGo.GetComponent<NpcBallControll>();

        ballControll.StartMove(new Vector3(-2,0,0));
    }

    public void StopCreateBullet()
    {
        if (this.IsInvoking("CreateBullet"))
        {
            this.CancelInvoke("CreateBullet");
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.frameCount % 5 == 0)
        {
            if (null == playerTrans)
            {
                playerTrans = GameObject.Find("Player").transform;
            }

            if (!startCreate&&Vector3.Distance(transform.position, playerTrans.position) <= 900)
            {
                startCreate = true;

                this.InvokeRepeating("CreateBullet", 1, 2);
            }
        }
	}
}
