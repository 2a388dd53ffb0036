/*
 * Plays one-shot sound effects through a single AudioSource on this object. Each Play method
 * replaces the source's clip before playing, so starting a sound cuts off whatever was playing.
 * Start must have run before any Play call, because that is where the source is fetched.
 * PlayConstruction starts its sound one second later through Invoke.
 */
using UnityEngine;

public class UNDSoundManager : MonoBehaviour {
	/// <summary>
	/// Public clips are set on the component; an unassigned clip plays nothing.
	/// </summary>
	public AudioClip breakEgg, lost, construction, spawn, win, santa, voiceWow;
	public AudioClip voicePenguin;
	public AudioClip bell;
	public AudioClip voicePenguinFunny;

	public GameObject arCamera;

	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		// Requires an AudioSource on the same GameObject; without one the Play methods fail.
		this.audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlaySpawn()
	{
		this.audioSource.clip = this.spawn;
		this.audioSource.Play ();
	}

	public void PlaySanta()
	{
		this.audioSource.clip = this.santa;
		this.audioSource.Play ();
	}

	public void PlayVoicePenguin()
	{
		this.audioSource.clip = this.voicePenguin;
		this.audioSource.Play ();
	}

	public void PlayVoiceWow()
	{
		this.audioSource.clip = this.voiceWow;
		this.audioSource.Play ();
	}

	public void PlayVoiceFunny()
	{
		this.audioSource.clip = this.voicePenguinFunny;
		this.audioSource.Play ();
	}

	public void PlayLost()
	{
		this.audioSource.clip = this.lost;
		this.audioSource.Play ();
	}

	public void PlayBell()
	{
		this.audioSource.clip = this.bell;
		this.audioSource.Play ();
	}

	public void PlayConstruction()
	{
		// Invoke looks the method up by its name string, so renaming PlayConstructionReal breaks
		// the delayed call without a compile error.
		Invoke ("PlayConstructionReal", 1f);
	}
	private void PlayConstructionReal()
	{
		this.audioSource.clip = this.construction;
		this.audioSource.Play ();
	}
	public void PlayWin()
	{
		this.audioSource.clip = this.win;
		this.audioSource.Play ();
	}

	public void PlayBreakEgg()
	{
		this.audioSource.clip = this.breakEgg;
		this.audioSource.Play ();
	}

    
}
