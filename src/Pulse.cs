using UnityEngine;

/// <summary>
/// Scales uniformly back and forth between min and max. It runs only while the renderer is enabled
/// and m_plusEnabled is set.
/// </summary>
public class Pulse : MonoBehaviour
{
	public float m_scaleMin = 1;
	public float m_scaleMax = 2;
	public float m_scaleSpeed = 1;
	float m_scaleVal = 0;
	bool m_scaleUp = true;

	public bool m_resetToZero;
    public bool m_plusEnabled;
    public bool m_initOnMinScale;
	public bool m_resetToMinScale;

    /// <summary>
    /// Zero or less pulses forever. A positive value stops the pulse after that many seconds of
    /// active pulsing.
    /// </summary>
    public float m_timerToPulseFor;
    float m_timerToPulseForStore = 0;

	/// <summary>
	/// With a_reset, Reset changes nothing unless one of its reset flags is set.
	/// </summary>
	public void SetPlusEnabled(bool a_plus, bool a_reset = false)
	{
		m_plusEnabled = a_plus;

        if (a_reset)
        {
            Reset();
        }
	}

	// Use this for initialization
	void Start ()
	{
		if (m_initOnMinScale)
		{
			m_scaleVal = m_scaleMin;
            // Initial
            transform.localScale = new Vector3(m_scaleMin, m_scaleMin, m_scaleMin);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		// if the rendering is enabled
		if (renderer.enabled && m_plusEnabled)
		{
            // If there is a timer, then add on more time
            if (m_timerToPulseFor > 0)
            {
                m_timerToPulseForStore += 1.0f * Time.deltaTime;
                
                // Time is up
                if (m_timerToPulseForStore > m_timerToPulseFor)
                {
                    m_timerToPulseForStore = 0;
                    // The scale step below still runs this frame, and the object then stays at
                    // that scale.
                    m_plusEnabled = false;
                }
            }
		
			// scale up
			if (m_scaleUp)
			{
				// inc
				m_scaleVal += m_scaleSpeed * Time.deltaTime;
				
				// if it reaches max
				if (m_scaleVal > m_scaleMax)
				{
					// Clamped so a long frame cannot overshoot. Example: min 1, max 2, speed 1
					// takes 1 s each way, a 2 s full cycle.
					m_scaleVal = m_scaleMax;
					m_scaleUp = false;
				}
			}
			// scale down
			else
			{
				// dec
				m_scaleVal -= m_scaleSpeed * Time.deltaTime;
				
				// if it reaches min
				if (m_scaleVal < m_scaleMin)
				{
					m_scaleVal = m_scaleMin;
					m_scaleUp = true;
				}
			}
			
			transform.localScale = new Vector3(m_scaleVal, m_scaleVal,  m_scaleVal);
		}
	}

    /// <summary>
    /// If both flags are set, the min-scale reset wins because it runs second.
    /// </summary>
    public void Reset()
    {
        if (m_resetToZero)
        {
            m_scaleVal = 0;
            m_scaleUp = true;
            transform.localScale = new Vector3(0, 0, 0);
            m_timerToPulseForStore = 0;
        }

		if (m_resetToMinScale)
		{
			m_scaleVal = m_scaleMin;
            m_scaleUp = true;
            transform.localScale = new Vector3(m_scaleMin, m_scaleMin, m_scaleMin);
            m_timerToPulseForStore = 0;
        }
    }
}
