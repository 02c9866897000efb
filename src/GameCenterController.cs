using UnityEngine;

/// <summary>
/// Game Center (tag GameCenterObj): shows the achievements and reports unlocked ones. It registers
/// itself with OpenFeintDOA and is kept across loads, since achievements unlock in game too.
/// </summary>
public class GameCenterController : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		GameObject openfeintObj = GameObject.FindWithTag("OpenfeintObj");
		if(openfeintObj)
		{
			openfeintObj.GetComponent<OpenFeintDOA>().RegisterGameCenterObj(gameObject);
		}
	}
	
	public void ShowAchievements()
	{
		GameCenterBinding.showAchievements();
	}
	
	public void ReportAchievement(string a_id, float a_percent)
	{
		GameCenterBinding.reportAchievement(a_id, a_percent);
	}
}
