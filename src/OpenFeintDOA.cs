/*
 * Keeps a persistent object that wires a menu button to the Game Center achievements view and
 * records achievement unlocks. RegisterGameCenterObj supplies the GameCenterController holder and
 * ApplyDelegate hooks up the button; until each is called, taps do nothing and unlocks skip the
 * Game Center report. A tap first checks the connection and the platform through ConstantObj, and
 * on failure it shows a notice and stops. An unlock is stored once per id in PlayerPrefs, then
 * sent to Game Center and OpenFeintController and rewarded with Z-Bucks.
 */
using UnityEngine;

public class OpenFeintDOA: MonoBehaviour {
	
	public GameObject m_openFeintBtn;
	
	public Material m_gameCenterLogo;
	
	private GameObject m_gameCenterObj;
	
	void Awake () {
		// Keeps this object, and with it the registered Game Center reference, alive when a new
		// scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	public void RegisterGameCenterObj ( GameObject a_gameCenterObj ) {
		m_gameCenterObj = a_gameCenterObj;
	}
	
	public void ApplyDelegate () {
		if (m_openFeintBtn) {
			m_openFeintBtn.GetComponent<UIButton>().AddInputDelegate(OpenFeintBtn);
		}
	}
	
	public void UseGameCenterMaterial () {
		if (m_openFeintBtn && m_gameCenterLogo) {
			m_openFeintBtn.renderer.material = m_gameCenterLogo;
		}
	}
	
	void OpenFeintBtn ( ref POINTER_INFO ptr ) {
		// Reacts only to tap and release pointer events and ignores the rest.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) { //When tapping the button
			//Check connection to internet first
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			// Without a ConstantObj both checks are skipped and the tap goes straight to the
			// achievements view.
			if (constantObj) {
				constantObj.GetComponent<ConstantObj>().RefreshCheckInternetConnection();
				if (!constantObj.GetComponent<ConstantObj>().IsConnectedToInternet()) {
					GameObject Notification = GameObject.FindWithTag("NotificationObj");
					if (Notification) {
						Notification.GetComponent<NotificationObj>().SetText("Game Center requires an internet connection");
						Notification.GetComponent<NotificationObj>().Display(true, 5);
					}
					return;
				}
				if (constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other") {
					GameObject Notification = GameObject.FindWithTag("NotificationObj");
					if (Notification) {
						Notification.GetComponent<NotificationObj>().SetText("OpenFeint is not supported in this version");
						Notification.GetComponent<NotificationObj>().Display(true, 5);
					}
					return;
				}
			}
			
			if (m_gameCenterObj) {
				m_gameCenterObj.GetComponent<GameCenterController>().ShowAchievements();
			}
		}
	}
	
	public void UnlockAchievement ( int a_id ) {
		// For a_id 7 the key is "achievement7"; PlayerPrefs keeps it, so a later call for the same
		// id, even in another session, does nothing.
		string achievementString = "achievement" + a_id;
		if (!PlayerPrefs.HasKey(achievementString)) { //We only want one of each achievement at a time
			PlayerPrefs.SetInt(achievementString, 1);
			//iOS Game Center
			if (m_gameCenterObj) {
				m_gameCenterObj.GetComponent<GameCenterController>().ReportAchievement(a_id.ToString(), 100);
			}
			
			//Android OpenFeint
			OpenFeintController.UnlockAchievement(a_id);
			
			//Popup new Z-Bucks
			GameObject totalObj = GameObject.FindWithTag("Z-BucksTotal");
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			if (totalObj && constantObj) {
				// Adds 2 Z-Bucks, then shows the total read back after the addition.
				constantObj.GetComponent<ConstantObj>().AddToZBucks(2);
				totalObj.GetComponent<Pulse>().SetPlusEnabled(true, true);
				totalObj.GetComponent<SpriteText>().Text = constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
			}
		}
	}
}
