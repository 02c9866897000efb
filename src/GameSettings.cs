using UnityEngine;

/// <summary>
/// On the Scripts object. The screen size the GUI was laid out for, and which kind of build is
/// running, read from Application.platform.
/// </summary>
public class GameSettings : MonoBehaviour
{
	public Vector2 m_baseScreenResolution = new Vector2(960.0f, 640.0f);

	public bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	// Phones take the touch controls, everything else the keyboard and mouse.
	public bool IsForMobile()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
	}

	public bool IsForWeb()
	{
		return Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;
	}
}
