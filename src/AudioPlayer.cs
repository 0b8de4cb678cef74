/*
 * Plays one inspector-assigned clip through the attached AudioSource, only while
 * GameModel._isSoundEnabled is set; the object survives scene loads once Start runs.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
	[SerializeField]
	private AudioClip _Sound;
	// Use this for initialization
	void Start () {
	
		DontDestroyOnLoad(this.gameObject);
		
	}
	public void PlaySound()
	{
		if(GameModel._isSoundEnabled)
		{
		GetComponent<AudioSource>().clip = _Sound;
        GetComponent<AudioSource>().Play();
		}
	}

	public bool IsAudioPlaying {
		get{ return GetComponent<AudioSource>().isPlaying; }
	}

	public void StopSound()
	{
        GetComponent<AudioSource>().Stop();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
