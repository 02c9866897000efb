using UnityEngine;

/// <summary>
/// Pauses play (tag InGameMenu). Pause is Time.timeScale 0; the menu shows a resume button and a
/// main menu button, the tutorial pause lasts while a tutorial screen shows. Once the game is over
/// the menu shows with the main menu button alone.
/// </summary>
public class InGameMenu : MonoBehaviour
{
	public Rect m_resumeBtnPos = new Rect(380, 280, 200, 80);
	public Rect m_mainMenuBtnPos = new Rect(380, 380, 200, 80);

	private bool m_paused = false;
	private bool m_showMenu = false;
	private bool m_gameOver = false;
	private bool m_tutorialPause = false;
	private float m_timeScaleStore = 1.0f;

	public bool IsPaused()
	{
		return m_paused;
	}

	public void PauseGame()
	{
		Pause();
		m_showMenu = true;
		m_tutorialPause = false;
	}

	public void ShowGameOverMenu()
	{
		m_showMenu = true;
		m_gameOver = true;
	}

	/// <summary>
	/// For screenshots: a second call resumes.
	/// </summary>
	public void PauseGameNoMenu()
	{
		if( m_paused )
			Resume();
		else
			Pause();
	}

	/// <summary>
	/// Play resumes once the tutorial screen has closed.
	/// </summary>
	public void PauseGameTutorial()
	{
		Pause();
		m_tutorialPause = true;
	}

	void Pause()
	{
		// Bullet time's scale comes back on resume
		if( !m_paused )
			m_timeScaleStore = Time.timeScale;
		Time.timeScale = 0.0f;
		m_paused = true;
	}

	void Resume()
	{
		Time.timeScale = m_timeScaleStore;
		m_paused = false;
		m_showMenu = false;
		m_tutorialPause = false;
	}

	void Update()
	{
		if( m_tutorialPause && !GameObject.FindWithTag("Scripts").GetComponent<TutorialController>().IsActive() )
			Resume();
	}

	void OnGUI()
	{
		if( !m_showMenu )
			return;

		if( !m_gameOver && GUI.Button(m_resumeBtnPos, "Resume") )
			Resume();

		//back to the menu the way the back key goes
		if( GUI.Button(m_mainMenuBtnPos, "Main Menu") )
		{
			Time.timeScale = 1.0f;
			Application.LoadLevel("LoadingToMainMenu");
		}
	}
}
