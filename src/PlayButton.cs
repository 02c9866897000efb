using UnityEngine;

/// <summary>
/// Menu button that starts the camera move to the right when released.
/// </summary>
public class PlayButton : GUIButton
{
	// ---------
	// variables ...
	
	// We will need reference to the camera...
	private GameObject m_mainCamera;

	// ---------
	// methods ...

	// Use this for initialization
	void Start ()
	{
		// The main camera must carry a MainMenuCamera component, or releasing the button throws.
		m_mainCamera = GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	// ---------
	// overrides...
	
	public override void OnDown(Vector2 a_input)
	{
		base.OnDown(a_input);
	}
	
	public override void OnUp()
	{
		// The camera moves after the base release handling runs.
		base.OnUp();

		m_mainCamera.GetComponent<MainMenuCamera>().GoRight();
	}
	
	public override void OnDrag(Vector2 a_input)
	{
		base.OnDrag(a_input);
	}
}
