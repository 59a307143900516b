/*
 * Drives a rolling ball NPC through Invoke timers. PlayBallAnim stores the direction, plays the
 * child qiu animation one second later, and starts rolling one second after that for five seconds;
 * StartMove instead rolls at once for thirty seconds.
 */
using UnityEngine;

/// <summary>
/// Rolls along moveDir after a delayed start. It moves only while bStartMove and m_GUICanMove are
/// both true.
/// </summary>
public class NpcBallControll : MonoBehaviour
{

    private Animation anim;

    private bool bStartMove = false;
    private bool m_GUICanMove = true;
    private float fMoveSpeed = 80;
    private Vector3 moveDir = Vector3.forward;

	void Start ()
    {
	    
	}

    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayBallAnim(Vector3 dir)
    {
        moveDir = dir;

        Invoke("StartPlayeAnim", 1);
    }

    private void StartPlayeAnim()
    {
        if (null == anim)
        {
            anim = transform.FindChild("qiu").GetComponent<Animation>();
        }

        anim.Play();

        Invoke("RockStartMove",1);
    }

    public void RockStartMove()
    {
        bStartMove = true;

        Invoke("StopMove", 5);
    }

    public void StartMove(Vector3 direction)
    {
        moveDir = direction;

        bStartMove = true;
        Invoke("StopMove", 30);
    }

    public void StopMove()
    {
        bStartMove = false;
    }

    public void GUIControllMove(bool canMove)
    {
        m_GUICanMove = canMove;
    }

    void Update()
    {
        if(bStartMove&&m_GUICanMove)
        {
            // Translate works in local space; at speed 80 with a unit direction and a 1/30 s
            // frame, the ball moves about 2.67 units.
            transform.Translate(moveDir * Time.deltaTime * fMoveSpeed);
        }
    }
}
