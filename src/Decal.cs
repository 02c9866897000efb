using UnityEngine;

public class Decal : MonoBehaviour {

	private bool m_kill;
	private float m_alphaVal = 1;
	
	// command for destroying, looks nicer
	public void Kill()
	{
		m_kill = true;
	}

	// Update is called once per frame
	void Update () {
		
		if (m_kill)
		{
			// Alpha drops by 0.3 per second, so from 1 the decal is removed after about 3.3
			// seconds.
			m_alphaVal -= (0.3f * Time.deltaTime);
			renderer.material.color = new Color (1.0f, 1.0f, 1.0f, m_alphaVal);

			if (m_alphaVal < 0)
			{
				Destroy (gameObject);
				Destroy (this);
			}
		}
	}
}
