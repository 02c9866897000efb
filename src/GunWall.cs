/*
 * Applies a tint to the wall's material every fixed step. While enabled, it ping-pongs the tint's
 * alpha between just below 0 and just above 1 at m_flashSpeed per second, so a speed of 1 gives
 * about a two-second cycle.
 */
using UnityEngine;

public class GunWall : MonoBehaviour
{
	public bool m_enabled = false;
	public float m_flashSpeed = 1;
	
	Color m_tintColor = new Color( 0.32f, 0.85f, 1.0f, 1.0f );
	
	public void SetColor( Color a_color )
	{
		m_tintColor = a_color;
	}
	
	bool m_decrease = true;
	
	void FixedUpdate()
	{
		// The colour is applied even when disabled, so SetColor shows at once.
		renderer.material.SetColor( "_TintColor", m_tintColor );
		
		if ( m_enabled == false )
		{
			return;
		}
		
		if ( m_decrease == true )
		{
			m_tintColor.a -= m_flashSpeed * Time.deltaTime;
			if ( m_tintColor.a < 0 )
			{
				m_decrease = false;
			}
		}
		else
		{
			m_tintColor.a += m_flashSpeed * Time.deltaTime;
			if ( m_tintColor.a > 1.0f )
			{
				m_decrease = true;
			}
		}
		
		renderer.material.SetColor( "_TintColor", m_tintColor );
	}		
}
