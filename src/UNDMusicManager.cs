using UnityEngine;

public class UNDMusicManager : MonoBehaviour {

	public AudioClip song;

	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		// audioSource is set here, so PlaySong or StopSong called before Start would dereference
		// null.
		this.audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlaySong()
	{
		this.audioSource.clip = this.song;
		this.audioSource.Play ();	
	}

	public void StopSong()
	{
		this.audioSource.Stop ();
		this.audioSource.clip = null;
	}
}
