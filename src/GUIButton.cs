using UnityEngine;

/// <summary>
/// Base for buttons pressed by the mouse or a finger: OnDown, OnUp and OnDrag are overridden.
/// </summary>
public class GUIButton : MonoBehaviour
{
	public virtual void OnDown(Vector2 a_input)
	{
	}
	
	public virtual void OnUp()
	{
	}
	
	public virtual void OnDrag(Vector2 a_input)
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
	
	void OnMouseUp()
	{
		OnUp();
	}
	
	void FingerEnd(EndTouchInfo touch)
	{
		OnUp();
	}
	
	// a cancelled touch counts as a release
	void FingerCancel(EndTouchInfo touch)
	{
		FingerEnd(touch);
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
