using UnityEngine;

/// <summary>
/// The Xperia Play prompt (tag XperiaPlayPad): a line of text and the pad button's icon, picked
/// by name from m_icons.
/// </summary>
public class XperiaPlayPad : MonoBehaviour
{
	public GameObject m_text;	// SpriteText
	public GameObject m_icon;
	public Texture2D[] m_icons;

	void Start()
	{
		HideInstructions();
	}

	public void ShowInstructions(string a_text, string a_icon)
	{
		m_text.GetComponent<SpriteText>().Text = a_text;
		m_text.renderer.enabled = true;

		foreach( Texture2D l_icon in m_icons )
		{
			if( l_icon.name == a_icon )
				m_icon.renderer.material.mainTexture = l_icon;
		}
		m_icon.renderer.enabled = true;
	}

	public void HideInstructions()
	{
		m_text.GetComponent<SpriteText>().Text = string.Empty;
		m_text.renderer.enabled = false;
		m_icon.renderer.enabled = false;
	}
}
