/*
 * Plays sounds requested through static calls, using the one instance whose Start stored the
 * references. PlaySound with an eAudioSounds value only records the request in a static slot. The
 * next Update runs it on this object's AudioSource and clears the slot, so of two requests in one
 * frame only the last is kept. Play sets the clip on the spawner and clones it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip clickSound;
	
	static AudioSource audioSource;
	
	public AudioSource playerSource;
	static AudioSource s_playerSource;
	
	public AudioClip timeAttackLoop;
	
	public AudioClip level2;
	
	public AudioClip gameover;
	
	public AudioClip level1;
	
	public GameObject soundSpawner;
	static GameObject s_soundSpawner;
	
	/// <summary>
	/// A value of -1 means no request is pending.
	/// </summary>
	static int audioToPlay = -1;
	// Use this for initialization
	
	void Start () {
		// PlaySound(AudioClip) plays on playerSource, kept statically like the spawner.
		audioSource = audio;
		s_playerSource = playerSource;
		
		s_soundSpawner = soundSpawner;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(audioToPlay != -1)  {
			switch(audioToPlay)  {
				case (int)eAudioSounds.CLICK:
				audio.PlayOneShot(clickSound);
				break;
				
				case (int)eAudioSounds.STOP_TIME:
				audio.Stop ();
				break;
				
				case (int)eAudioSounds.LEVEL_1:
				audio.clip = level1;
				audio.loop = true;
				audio.Play();
				break;
				
				case (int)eAudioSounds.GAME_OVER:
				audio.PlayOneShot(gameover);
				break;

				case (int)eAudioSounds.LEVEL_2:
				audio.clip = level2;
				audio.loop = true;
				audio.Play();
				break;
			}
		}

		
		// Cleared every frame, even for values that no case handles, so an unhandled request is
		// dropped.
		audioToPlay = -1;
	}
	
	public static void PlaySound(eAudioSounds s)
	{
		audioToPlay = (int)s;
	}
	
	public static void PlaySound(AudioClip s)
	{
		if(s_playerSource != null &&  s != null)  {
			s_playerSource.PlayOneShot(s);
			}
	}
	
	public static void Play(AudioClip s)
	{
		if(s != null)  {
			// The clip is set on the spawner object itself before cloning, so the clone starts
			// with it; this relies on Start having stored s_soundSpawner.
			s_soundSpawner.audio.clip = s;	
			Instantiate(s_soundSpawner, Vector3.zero, Quaternion.identity);   
			}
	}
	
	
	/// <summary>
	/// Goes through the queued request, so audio stops on the next Update rather than at once.
	/// </summary>
	public static void Stop()
	{
		PlaySound(eAudioSounds.STOP_TIME);
	}

}
