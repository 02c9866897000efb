/*
 * Keeps the camera following a target at a fixed offset and adds a short side-to-side shake. Awake
 * finds the on-screen controls by tag and spawns a dust effect parented to the camera. Start then
 * destroys the touch controls when the game is not for mobile. Each Update moves any remaining
 * thumbsticks to the camera and advances the shake, whose offset PositionCamera adds to x.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private GameObject m_rightThumbStick;
    private GameObject m_leftThumbStick;
    private GameObject m_inputBtn;
    public GameObject m_pfxDust;
    /// <summary>
    /// The dust copy spawns 20 units below the camera and 10 units ahead of it on z.
    /// </summary>
    private float m_pfxDustPosY = 20;
    private float m_pfxDustPosZ = 10;

    public Vector3 m_cameraPosOffset = new Vector3(0, 0, -20);
	
    // Camera Shake
	bool m_shake;
    /// <summary>
    /// The shake reverses whenever its timer passes 0.05 s, ends after 0.4 s, and swings 0.5 units
    /// either side of centre.
    /// </summary>
    float m_shakeTimerSwitch = 0.05f;
    float m_shakeDurationTimerMax = 0.4f;
    float m_shakeMovement = 0.5f;
    float m_shakeDurationTimer;
    float m_shakeTimer;
    float m_shakeMovementVal;
    bool m_shakeToTheLeft;



    public GameObject GetInputButton()
    {
        return m_inputBtn;
    }
	
	/// <summary>
	/// Each call starts a new shake at full amplitude, so calling again mid-shake starts the 0.4 s
	/// window over; false ends it centred.
	/// </summary>
	public void SetCameraShake(bool a_shake)
	{
		m_shake = a_shake;
		m_shakeMovementVal = a_shake ? m_shakeMovement : 0;
		m_shakeTimer = 0;
        m_shakeDurationTimer = 0;
	}

	// Use this for initialization
	public void Awake ()
	{
        // These are found in Awake so that Start can destroy them and Update can position
        // whichever remain.
        m_inputBtn = GameObject.FindWithTag("InputBtn");
        m_rightThumbStick = GameObject.FindWithTag("ThumbRight");
        m_leftThumbStick = GameObject.FindWithTag("ThumbLeft");

        // Dust
        if (m_pfxDust)
        {
            // make a copy
            m_pfxDust = Instantiate(m_pfxDust, new Vector3(transform.position.x, transform.position.y - m_pfxDustPosY, transform.position.z + m_pfxDustPosZ), m_pfxDust.transform.rotation) as GameObject;
            m_pfxDust.transform.parent = gameObject.transform;
        }
	}
	
    void Start()
    {
        // Destroyed objects compare false, so on non-mobile Update's checks skip both thumbsticks.
        if (!GameObject.FindWithTag("Scripts").GetComponent<GameSettings>().IsForMobile())
        {
            Destroy(m_rightThumbStick);
            Destroy(m_leftThumbStick);
            Destroy(GameObject.FindWithTag("DropBtn"));
        }
    }

	// Update is called once per frame
	void Update ()
	{
        if (m_rightThumbStick)
        {
               m_rightThumbStick.GetComponent<ThumbRight>().PositionThumbStick(transform.position);
        }
        if (m_leftThumbStick)
        {
               m_leftThumbStick.GetComponent<ThumbLeft>().PositionThumbStick(transform.position);
        }

        if (m_shake)
        {
            m_shakeDurationTimer += 1.0f * Time.deltaTime;

            if (m_shakeDurationTimer < m_shakeDurationTimerMax)
            {
                m_shakeTimer += 1.0f * Time.deltaTime;
                // At 60 fps each frame adds about 0.0167, so the reversal lands on the fourth
                // frame (about 0.067 > 0.05).
                if (m_shakeTimer > m_shakeTimerSwitch)
                {
                    if (m_shakeToTheLeft)
                    {
                        m_shakeToTheLeft = false;
                    }
                    else
                    {
                        m_shakeToTheLeft = true;
                    }

                    // Flipping the sign moves the camera from +0.5 to -0.5, a full unit at each
                    // switch.
                    m_shakeMovementVal = -m_shakeMovementVal;
                    m_shakeTimer = 0;
                }
            }
            else
            {
                // Zeroing the offset lets the next PositionCamera call put the camera back on
                // centre.
                m_shake = false;
                m_shakeMovementVal = 0;
            }
        }
	}

	public void PositionCamera(Vector3 a_pos)
	{
		transform.position = new Vector3(a_pos.x + m_cameraPosOffset.x + m_shakeMovementVal, 
		                                 transform.position.y + m_cameraPosOffset.y,
		                                 a_pos.z + m_cameraPosOffset.z);
	}
}
