/*
 * Slides this object from StartPosition to OverPosition over Duration with a TweenPosition that
 * restarts itself whenever it finishes. Meanwhile Update wipes the sprite's fill in or out
 * depending on where the object sits. Start adds any missing UISprite and TweenPosition, then runs
 * the first pass; OnEnable restarts the pass once these exist, and OnDisable clears the fill and
 * detaches the tween.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour
{
    public Vector3 StartPosition;
    public Vector3 OverPosition;
    public float Duration;

    Transform m_tf;
    UISprite m_spr;
    TweenPosition m_tween;

    bool m_flag;
    float m_fFillStart;

    void Start()
    {
        m_tf = transform;
        m_spr = NGUITools.AddMissingComponent<UISprite>(m_tf.gameObject);
        m_tween = NGUITools.AddMissingComponent<TweenPosition>(gameObject);

        
        m_spr.fillAmount = 0;
        Effect();
    }

    void Effect()
    {
        m_fFillStart = Time.time;
        m_spr.fillAmount = 0;

        m_tf.localPosition = StartPosition;
        m_tween.from = StartPosition;
        m_tween.to = OverPosition;
        m_tween.duration = Duration;
        // Effect itself is the finish callback: adding it again on a restart keeps the one entry,
        // and OnDisable removes it by the same method.
        m_tween.AddOnFinished(Effect);
        m_tween.ResetToBeginning();
        m_tween.enabled = true;
    }

    void Update()
    {
        if (m_flag)
        {
            // Left of x -30 the fill grows with elapsed time. With StartPosition.x -100,
            // OverPosition.x 100, width 200 and Duration 1, the rate is 200 / 200 = 1 per second,
            // so the sprite is full after one second.
            if (m_tf.localPosition.x < -30)
            {
                // Coming back from the inverted phase restarts the growth from zero.
                if (m_spr.invert)
                {
                    m_spr.fillAmount = 0;
                    m_fFillStart = Time.time;
                    m_spr.invert = false;
                }
                m_spr.fillAmount = (OverPosition.x - StartPosition.x) / (m_spr.width * Duration) * (Time.time - m_fFillStart);
            }
            else if (m_tf.localPosition.x > 45)
            {
                // Right of x 45 the sprite is inverted and the same rate is subtracted each frame;
                // between -30 and 45 the fill holds still.
                if (!m_spr.invert)
                {
                    m_spr.invert = true;
                }
                m_spr.fillAmount -= (OverPosition.x - StartPosition.x) / (m_spr.width * Duration) * Time.deltaTime;
            }
        }
        
    }

    void OnEnable()
    {
        m_flag = true;
        if (m_spr)
        {
            Effect();
        }   
    }

    void OnDisable()
    {
        if (m_spr)
        {
            m_spr.fillAmount = 0;
        }
        if (m_tween)
        {
            m_tween.RemoveOnFinished(new EventDelegate(Effect));
            m_tween.enabled = false;
        }
    }

    void OnDestroy()
    {
        m_tf = null;
        m_spr = null;
    }
}
