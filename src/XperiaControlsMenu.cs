using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Xperia Play pad in the main menu (tag XperiaController). With the pad slid open, up and down
/// move between the current menu's buttons and cross taps the chosen one. Menu numbers are
/// MainMenuCamera's m_menuIndex.
/// </summary>
public class XperiaControlsMenu : MonoBehaviour, XperiaEventHandler
{
	public GameObject[] m_mainBtns			= new GameObject[0];	// 0
	public GameObject[] m_playBtns			= new GameObject[0];	// 1
	public GameObject[] m_playMoreBtns		= new GameObject[0];	// 2
	public GameObject[] m_leaderboardsBtns	= new GameObject[0];	// 3
	public GameObject[] m_optionsBtns		= new GameObject[0];	// 4
	public GameObject[] m_creditsBtns		= new GameObject[0];	// 5
	public GameObject[] m_zBucksBtns		= new GameObject[0];	// 6, the upgrade rows follow
	public GameObject[] m_purchasesBtns		= new GameObject[0];	// 7, the purchase rows follow
	
	private List<GameObject>[] m_menus;
	private int m_currentMenu = 0;
	private int m_currentBtn = 0;
	private bool m_padOpen = false;
	
	void Awake()
	{
		m_menus = new List<GameObject>[] {
			new List<GameObject>(m_mainBtns),
			new List<GameObject>(m_playBtns),
			new List<GameObject>(m_playMoreBtns),
			new List<GameObject>(m_leaderboardsBtns),
			new List<GameObject>(m_optionsBtns),
			new List<GameObject>(m_creditsBtns),
			new List<GameObject>(m_zBucksBtns),
			new List<GameObject>(m_purchasesBtns) };
		
		XperiaInput.AddHandler(this);
	}
	
	public void SetCurrentMenu(int a_menu)
	{
		m_currentMenu = a_menu;
		m_currentBtn = 0;
	}
	
	public void AddZBucksMenuUpgradeBtn(GameObject a_btn)
	{
		m_menus[6].Add(a_btn);
	}
	
	public void AddPurchasesMenuUpgradeBtn(GameObject a_btn)
	{
		m_menus[7].Add(a_btn);
	}
	
	void MoveBtn(int a_step)
	{
		List<GameObject> btns = m_menus[m_currentMenu];
		if(m_padOpen && btns.Count > 0)
		{
			m_currentBtn = (m_currentBtn + a_step + btns.Count) % btns.Count;
		}
	}
	
	// taps the chosen button as a finger would; a disabled control ignores it
	void TapBtn()
	{
		List<GameObject> btns = m_menus[m_currentMenu];
		if(m_padOpen && btns.Count > 0)
		{
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
			ptr.targetObj = btns[m_currentBtn].GetComponent<UIControl>();
			ptr.targetObj.OnInput(ptr);
		}
	}
	
	public void PhoneSlid(bool a_open)
	{
		m_padOpen = a_open;
	}
	
	public void UpArrowButton(XperiaInput.EventType a_event)
	{
		if(a_event == XperiaInput.EventType.Pressed)
		{
			MoveBtn(-1);
		}
	}
	
	public void DownArrowButton(XperiaInput.EventType a_event)
	{
		if(a_event == XperiaInput.EventType.Pressed)
		{
			MoveBtn(1);
		}
	}
	
	public void CrossButton(XperiaInput.EventType a_event)
	{
		if(a_event == XperiaInput.EventType.Pressed)
		{
			TapBtn();
		}
	}
	
	// the rest of the pad does nothing in the menu
	public void AndroidMenuButton(XperiaInput.EventType a_event) {}
	public void AndroidBackButton(XperiaInput.EventType a_event) {}
	public void StartButton(XperiaInput.EventType a_event) {}
	public void SelectButton(XperiaInput.EventType a_event) {}
	public void SquareButton(XperiaInput.EventType a_event) {}
	public void TriangleButton(XperiaInput.EventType a_event) {}
	public void CircleButton(XperiaInput.EventType a_event) {}
	public void LeftShoulderButton(XperiaInput.EventType a_event) {}
	public void RightShoulderButton(XperiaInput.EventType a_event) {}
	public void LeftArrowButton(XperiaInput.EventType a_event) {}
	public void RightArrowButton(XperiaInput.EventType a_event) {}
	public void DPad(Vector2 a_direction) {}
	public void LeftThumbstick(Vector2 a_direction, TouchPhase touchPhase) {}
	public void RightThumbstick(Vector2 a_direction, TouchPhase touchPhase) {}
}
