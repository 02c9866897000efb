/*
 * Makes an object pulse between m_minScale and m_maxScale with iTween while spinning it about the
 * up axis every frame.
 */
using UnityEngine;
using System.Collections;

public class TutorialIndicator : MonoBehaviour 
{	
	public bool m_recordMinScaleOnAwake = false;
	public Vector3 m_minScale = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 m_maxScale = new Vector3(1.15f, 1.15f, 1.15f);
	public float m_speedVal = 0.75f;
	
	void Awake()
	{
		if( m_recordMinScaleOnAwake )
		{
			m_minScale = transform.localScale;
		}
	}
	
	// Use this for initialization
	void Start () 
	{	
		// Ping-pong with ignoretimescale keeps the pulse going while time is stopped, whereas the
		// spin in Update uses deltaTime and halts.
		Hashtable scaleTo = iTween.Hash("scale", m_maxScale, "time", m_speedVal, "easetype", iTween.EaseType.easeOutCirc, "looptype", iTween.LoopType.pingPong, "ignoretimescale", true);
		
		iTween.Stop(gameObject);
		transform.localScale = m_minScale;
		
		iTween.ScaleTo(gameObject, scaleTo);
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.RotateAround(Vector3.up, 1f*Time.deltaTime);
	}
}
