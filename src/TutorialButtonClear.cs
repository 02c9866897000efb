/*
 * A tap-to-continue button that shows or hides itself by moving. On release it moves the tutorial
 * on through the TutorialController on the Scripts-tagged object.
 */
using UnityEngine;

public class TutorialButtonClear : MonoBehaviour 
{
	private Vector3 m_localPosShow = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_localPosHide = new Vector3(999.0f, 0.0f, 0.0f);
	
	private bool m_active = false;
	
	public void SetActive(bool a_active)
	{
		m_active = a_active;
		
		if( m_active )
			transform.localPosition = m_localPosShow;	
		else
			transform.localPosition = m_localPosHide;
	}
	
	public bool IsActive()
	{
		return m_active;
	}
	
	// Use this for initialization
	void Start () 
	{		
		// The position set in the editor becomes the shown position; hiding moves the button 999
		// units along local x.
		m_localPosShow = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnDown(Vector2 a_input)
	{
		
	}
	
	void OnMouseDown()
	{
		OnDown(Input.mousePosition);
	}
	
	void FingerBegin(Touch evt)
	{
		OnDown(evt.position);
	}
	
	public void OnUp()
	{
		// Acts only while shown, and hides itself before calling HideTutorial, so a second release
		// does nothing.
		if( m_active )
		{
			SetActive(false);
			GameObject.FindWithTag("Scripts").GetComponent<TutorialController>().HideTutorial();
		}
	}
	
	void OnMouseUp()
	{	
		OnUp();
	}
	
	void FingerEnd(EndTouchInfo touch)
	{
		OnUp();
	}
	
	/// <summary>
	/// A cancelled touch counts as a release.
	/// </summary>
	void FingerCancel(EndTouchInfo touch)
	{
		FingerEnd(touch);
	}
	
	void OnDrag(Vector2 a_input)
	{
		
	}
	
	void OnMouseDrag()
	{
		OnDrag(Input.mousePosition);
	}
	
	void FingerMove(Touch evt)
	{
		OnDrag(evt.position);
	}
}
