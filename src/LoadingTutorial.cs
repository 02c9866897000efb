using UnityEngine;

/// <summary>
/// Same bar as Loading, but with no slide. The level loads once the width passes 3.75, about 3.65 s
/// after start. LoadLevel may be called on each frame until the scene changes, because m_moveInit
/// is never cleared.
/// </summary>
public class LoadingTutorial : MonoBehaviour {
	public GameObject m_progressBar;
	
	public string m_levelName = "Game Test";
	
	void Awake(){
		//keep from getting too bloated before main game loads - dump unitialized assets
		Resources.UnloadUnusedAssets();
	}
	
	void Start(){
		if(m_progressBar){
			m_progressBar.GetComponent<UIProgressBar>().SetSize(m_progressBarWidth, 0.1f);
		}else{//no progress bar load right away
			Application.LoadLevel( m_levelName );
		}
		
		//dump-it - not needed
		System.GC.Collect();
	}
	
	float m_progressBarWidth = 0.1f;
	float m_progressBarWidthInc = 1.0f;
	
	Vector3 m_gotoPos = new Vector3(9.245f, 4.36f, -8.55f);
	bool m_moveToNextPage = false;
	float m_gotoSpeed = 18.0f;
	bool m_moveInit = true;
	
	void Update(){
		if(!m_progressBar){return;}
		
		if(m_progressBar){
			m_progressBarWidth += m_progressBarWidthInc*Time.deltaTime;
			
			m_progressBar.GetComponent<UIProgressBar>().SetSize(m_progressBarWidth, 0.1f);
			
			if(m_progressBar.GetComponent<UIProgressBar>().width > 3.75f && m_moveInit){
				Application.LoadLevel( m_levelName );
			}
		}
		
		
	}
}//END class
