/*
 * Drives a timed loading screen. The progress bar is resized each frame to m_progressBarWidth,
 * which grows by 1.0 per second from 0.1 and reaches 10.52 after about 10.4 seconds. A bar width
 * past 6.0 starts a one-time slide of this object toward m_gotoPos, and a width past 10.52 loads
 * m_levelName. Without a progress bar, the level loads straight from Start and Update does
 * nothing.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public GameObject m_progressBar;
	
	public string m_levelName = "Game";
	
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
			
			// m_moveInit stays false after the first trigger, so the slide is not restarted once
			// it has finished.
			if(m_progressBar.GetComponent<UIProgressBar>().width > 6.0f && m_moveInit){
				m_moveToNextPage = true;
				m_moveInit = false;
			}
			
			//when loading bar reaches 10.52
			if(m_progressBar.GetComponent<UIProgressBar>().width > 10.52f){
				Application.LoadLevel( m_levelName );
			}
		}
		
		if(m_moveToNextPage && m_gotoPos != transform.position){
			float step = m_gotoSpeed*Time.deltaTime;
			
			Vector3 v = transform.position;
			v.x += step;
			
			// Only x is stepped, at 18 units per second; overshooting the target x snaps the
			// object to m_gotoPos exactly and ends the slide.
			if(v.x > m_gotoPos.x){
				v = m_gotoPos;
				m_moveToNextPage = false;
			}
			
			transform.position = v;
		}
		
	}
}//END class
