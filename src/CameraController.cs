/*
 * Keeps the main camera a fixed 35 units behind the player on x, level with it on z, at a height
 * of 50 plus an eased offset. Each frame reads the player's ControllerScript tempY. When tempY
 * reaches 0.6 the offset is reset to 0 and climbs toward 24. After tempY falls back and the player
 * is grounded, the offset sinks toward tempY. PlayerDeadCamerHold stops all of this.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraController : MonoBehaviour {
        Transform tPlayer;
        Transform tCamera;
        ControllerScript hControllerScript;

        bool isHighTag;
        float fnormalHigh;
        float curNormalHigh;
        float fChangSpeed;
        float fDropDonwSpeed;
        int iHighDownCount; 

        public bool playerDead;

        // Use this for initialization
        public void Start () {
            tCamera = Camera.main.transform;
            tPlayer = GameObject.Find("Player").transform;
            hControllerScript = tPlayer.GetComponent(typeof(ControllerScript)) as ControllerScript;
            isHighTag = false;
            curNormalHigh = 0;
            fChangSpeed = 45; 
            fDropDonwSpeed = 20;
            iHighDownCount = 0;
        }
	
        // Update is called once per frame
        public void Update () {

            if(!playerDead)
            {

                // Entering high mode resets the offset to 0, so the camera first snaps to height
                // 50 and then rises.
                if( (hControllerScript.tempY >= 0.6f) && (!isHighTag))
                {
                    isHighTag = true;
                    fnormalHigh = 24;
                    curNormalHigh = 0;
                    iHighDownCount = 0;
                }
                else if (isHighTag)
                {
                    if (hControllerScript.tempY < 0.6f)
                    {
                        // The first three frames with tempY below 0.6 only count up. The camera
                        // leaves high mode on a later such frame, and only when the player is on
                        // the ground.
                        if((iHighDownCount >= 3) && (!hControllerScript.isInAir()))
                        {
      
                            isHighTag = false;
                            fnormalHigh = hControllerScript.tempY;
                        }
                        else
                        {
                            iHighDownCount += 1;
                        }
                    }

                }

                if (!isHighTag)
                {
                    if (curNormalHigh > fnormalHigh)
                    {
                        // Example: sinking from 24 to a tempY of 0 takes about 1.2 s at 20 units
                        // per second.
                        curNormalHigh -= fDropDonwSpeed * Time.deltaTime;
                    }
                    tCamera.position = new Vector3(tPlayer.position.x - 35, curNormalHigh + 50, tPlayer.position.z);
                }
                else
                {
                    if (curNormalHigh < fnormalHigh)
                    {
                        // Example: climbing from 0 to 24 takes about 0.53 s at 45 units per
                        // second.
                        curNormalHigh += fChangSpeed * Time.deltaTime;
                    }

                    tCamera.position = new Vector3(tPlayer.position.x - 35, curNormalHigh + 50, tPlayer.position.z);
                }
            }
           
        }

        public void PlayerDeadCamerHold(bool isdead)
            {
               // While true, Update skips everything, so the camera stays where it last was.
               playerDead = isdead;
            }
}
