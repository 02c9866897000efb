using UnityEngine;

/// <summary>
/// Plays one of its sounds, picked at random.
/// </summary>
public class MultiAudio : MonoBehaviour
{
	public AudioClip[] m_sounds = new AudioClip[0];

	public void Play()
	{
		if(m_sounds.Length > 0)
			audio.PlayOneShot(m_sounds[Random.Range(0, m_sounds.Length)]);
	}
}
