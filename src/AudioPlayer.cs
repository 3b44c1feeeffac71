/*
 * Plays one clip from the array, chosen by index, at a pitch drawn between the low and high range.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	
	public AudioClip[] m_arrClips;
	public AudioSource m_audioSource;
	private float randomPitch;
	public float lowPitchRange = .9f;
	public float highPitchRange = 1.2f;
	
	// Use this for initialization
	void Start()
	{
		m_audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	//Plays the sound from the array at this index with a random pitch
	public void PlaySoundAtIndex(int idx)
	{
		m_audioSource.clip = m_arrClips[idx];
		// The float overload of Range includes both ends, so the default pitch falls between 0.9
		// and 1.2.
		float newpitch = Random.Range(lowPitchRange, highPitchRange);
		m_audioSource.pitch = newpitch;
		m_audioSource.PlayOneShot (m_audioSource.clip);
	}
}
