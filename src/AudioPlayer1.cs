/*
 * Switches one scene-surviving AudioSource between two inspector-assigned clips and records the
 * choice in GameModel.mEnableSound; Start selects the first clip and marks it as choice 1.
 */
using UnityEngine;
public class AudioPlayer1 : MonoBehaviour {

	[SerializeField]
	private AudioClip _Sound1;

	[SerializeField]
	private AudioClip _Sound2;

	// Use this for initialization
	void Start () {
	
		DontDestroyOnLoad(this.gameObject);
        GetComponent<AudioSource>().clip = _Sound1;
		GameModel.mEnableSound = 1;
	}

	/// <summary>
	/// Any value but 2 selects the first clip; the new clip plays at once if sound is enabled.
	/// </summary>
	public void ChangeSound(int i)
	{
		if(i==2)
		{
		
			GameModel.mEnableSound = 2;
            GetComponent<AudioSource>().clip = _Sound2;
		}
		else
		{
			GameModel.mEnableSound = 1;
			GetComponent<AudioSource>().clip = _Sound1;
		}

		PlaySound ();
	}

	public void PlaySound()
	{
		if(GameModel._isSoundEnabled)
		{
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
