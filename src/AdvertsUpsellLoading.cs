using UnityEngine;

/// <summary>
/// Loading screen that puts two random upsell images on two objects.
/// </summary>
public class AdvertsUpsellLoading : MonoBehaviour {

	public GameObject  	m_advertUpsellObj1 		= null;
	public GameObject  	m_advertUpsellObj2 		= null;
	
	public Texture2D[] 	m_advertUpsellAds;

	void Start () {
		RefreshAdvertUpsell();
	}
	
	void RefreshAdvertUpsell(){
		// An empty array leaves both objects with their current textures.
		if( m_advertUpsellAds.Length <= 0 ){
			return;	
		}
		
		int subInt = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		
		if( m_advertUpsellObj1 ){
			m_advertUpsellObj1.renderer.material.mainTexture = m_advertUpsellAds[subInt];
		}
		
		// get 2nd ad
		int subInt2 = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		// make sure its not the same as mainad
		while( subInt == subInt2 && m_advertUpsellAds.Length > 1 ){
			subInt2 = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		}
		if( m_advertUpsellObj2 ){
			m_advertUpsellObj2.renderer.material.mainTexture = m_advertUpsellAds[subInt2];
		}
	}
}
