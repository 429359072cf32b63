using UnityEngine;

public class UITimerSecond : MonoBehaviour 
{
	public UILabel m_lblTimer;

    public float DECREASE_TIME;
    private float m_fTimer;
    double m_dLastInterval;


    void OnEnable()
    {
        m_fTimer = DECREASE_TIME;

        // Real time is used, so the countdown keeps running when the game's time scale is slowed
        // or zero.
        m_dLastInterval = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Starts the countdown again from DECREASE_TIME times the rate, showing the timer; with
    /// _bHideLabel the seconds are not shown while it runs.
    /// </summary>
    public void StartCooltime(float _fRate, bool _bHideLabel)
    {
        gameObject.SetActive(true);

        m_fTimer = DECREASE_TIME * _fRate;
        m_dLastInterval = Time.realtimeSinceStartup;
        m_lblTimer.enabled = !_bHideLabel;
    }

    void Update()
    {
        if ( m_fTimer > 0 )
        {
            double currTime = Time.realtimeSinceStartup;
            double interval = currTime - m_dLastInterval;
            m_dLastInterval = currTime;
            m_fTimer -= (float)interval;
            // Rounds up, so 2.3 seconds left shows "3s". The object disables itself once time runs
            // out.
            m_lblTimer.text = string.Format("{0}s", Mathf.CeilToInt(m_fTimer).ToString());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
