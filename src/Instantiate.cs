using UnityEngine;

/// <summary>
/// Spawns the craft prefab at this object's position and rotation, then hands the new instance to
/// the thumb controls, the gameplay script and the camera.
/// </summary>
public class Instantiate : MonoBehaviour
{

	public GameObject craft;
	// Use this for initialization

	void Awake() {
		GameObject go = Instantiate(craft, transform.position, transform.rotation) as GameObject;

		// These tagged objects must already be in the scene when Awake runs, because FindWithTag
		// returns null and the lines below would then fail.
		GameObject leftThumb = GameObject.FindWithTag("ThumbLeft");
		GameObject rightThumb = GameObject.FindWithTag("ThumbRight");
		GameObject cam = GameObject.FindWithTag("MainCamera");
		GameObject script = GameObject.FindWithTag("Scripts");
		
		leftThumb.GetComponent<ThumbLeft>().m_player = go; //Set reference player
		rightThumb.GetComponent<ThumbRight>().m_player = go; //Set reference player
		go.GetComponent<Player>().m_camera = cam; //Set reference camera
		script.GetComponent<Gameplay>().SetPlayer(go); //Set reference player
	}
	
	
}
