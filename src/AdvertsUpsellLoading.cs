/*
 * Fills up to two upsell objects with random textures from m_advertUpsellAds once at Start, giving
 * the second a different texture whenever the array holds more than one.
 */
using UnityEngine;

public class AdvertsUpsellLoading : MonoBehaviour {

	public GameObject  	m_advertUpsellObj1 		= null;
	public GameObject  	m_advertUpsellObj2 		= null;
	
	public Texture2D[] 	m_advertUpsellAds;

	void Start () {
		RefreshAdvertUpsell();
	}
	
	void RefreshAdvertUpsell(){
		if( m_advertUpsellAds.Length <= 0 ){
			return;	
		}
		
		int firstIndex = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		
		if( m_advertUpsellObj1 ){
			m_advertUpsellObj1.renderer.material.mainTexture = m_advertUpsellAds[firstIndex];
		}
		
		// get 2nd ad
		int secondIndex = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		// make sure its not the same as mainad
		while( firstIndex == secondIndex && m_advertUpsellAds.Length > 1 ){
			secondIndex = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		}
		if( m_advertUpsellObj2 ){
			m_advertUpsellObj2.renderer.material.mainTexture = m_advertUpsellAds[secondIndex];
		}
	}
}
