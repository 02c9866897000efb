// Stands in for the EZ GUI UI library: the controls the scripts touch (buttons, radio buttons, text
// fields, scroll lists, progress bars, sprite text) and its pointer input. An enabled control hands
// the pointer to its input delegates; a disabled one ignores it. The host taps a control with Tap().
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG, RELEASE_OUTSIDE }

	public INPUT_EVENT evt;
	public UIControl targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

// Common base of the controls.
public class UIControl : MonoBehaviour
{
	public bool controlIsEnabled = true;
	EZInputDelegate m_inputDelegate;

	public void AddInputDelegate(EZInputDelegate a_del)
	{
		m_inputDelegate += a_del;
	}

	public virtual void OnInput(POINTER_INFO ptr)
	{
		if (controlIsEnabled && m_inputDelegate != null)
		{
			m_inputDelegate(ref ptr);
		}
	}

	// Host: a finger pressed and lifted on the control (PRESS then TAP). False when the control is
	// hidden (object inactive) or disabled.
	public bool Tap()
	{
		if (!gameObject.active || !controlIsEnabled)
		{
			return false;
		}
		OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, targetObj = this });
		OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = this });
		return true;
	}
}

public class UIButton : UIControl
{
}

public class UITextField : UIControl
{
}

public class UIRadioBtn : UIControl
{
	public bool Value;
	public string Text = "";
	// 0 on, 1 off, 2 disabled look.
	public int State;

	public void SetState(int a_state)
	{
		State = a_state;
	}
}

public class UIProgressBar : UIControl
{
	public float width;
	public float height;

	public void SetSize(float a_width, float a_height)
	{
		width = a_width;
		height = a_height;
	}
}

public class UIScrollList : UIControl
{
	List<GameObject> m_items = new List<GameObject>();

	public int Count { get { return m_items.Count; } }

	public GameObject GetItem(int a_index)
	{
		return m_items[a_index];
	}

	// The item joins the list's hierarchy, so it goes with the list.
	public void AddItem(GameObject a_item)
	{
		a_item.transform.parent = transform;
		m_items.Add(a_item);
	}

	public void ClearList(bool a_destroy)
	{
		foreach (GameObject item in m_items)
		{
			if (a_destroy)
			{
				Destroy(item);
			}
		}
		m_items.Clear();
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}
