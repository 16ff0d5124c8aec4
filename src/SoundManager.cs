/*
 * Persistent singleton holding clip references, one effect AudioSource taken from the same
 * GameObject, and a separate music source. Effects check the sound setting when called, and music
 * checks the music setting. FadeMusic ducks the music for a while and sets isFading, so PlayMusic
 * does nothing until the fade cycle has restored full volume.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SoundManager : MonoBehaviour
{

	public AudioClip soundButton;
	public AudioClip soundAchievement;
	public AudioClip soundLose;
	public AudioClip soundWin;
	public AudioClip soundPin;
	public AudioClip soundPinJoin;
	public AudioClip soundDialogIn;
	public AudioClip soundCardChange;
	public AudioClip soundWheel;

	public AudioClip soundCircleWin;
	public AudioClip soundCircleLose;

	[SerializeField]
	private AudioSource musicSource;
	 
	public static SoundManager Instance { get; private set; }
	AudioSource audioSource;

	bool isFading;

	void Awake()
	{
		if (Instance != null) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		audioSource = GetComponent<AudioSource> ();
		DontDestroyOnLoad (this.gameObject);
	}

	public bool IsSoundPlaying()
	{
		return audioSource.isPlaying;
	}

	public void PlaySound(AudioClip audio)
	{
		if (DataController.PlayerData.IsSounds ()) {
			// All effects share one AudioSource, so a new clip replaces any effect still playing.
			audioSource.clip = audio;
			audioSource.Play ();
		}
    }

	public void PlaySoundDelayed(AudioClip audio, float delay)
	{
		if (DataController.PlayerData.IsSounds ()) {
			// The setting is checked only when the sound is scheduled, so the clip still plays
			// after the delay even if sounds were turned off in the meantime.
			StartCoroutine (PlayDelayed (audio, delay));
		}
	}

	IEnumerator PlayDelayed(AudioClip audio, float delay){
		yield return new WaitForSeconds (delay);

		audioSource.clip = audio;
		audioSource.Play ();
    }

	public void FadeMusic(float value, float time, float duration)
	{
		if (!DataController.PlayerData.IsSounds()) {
			return;
		}
		// Fades down to value over time, holds, then fades back to 1 over time, finishing duration
		// seconds after the start. Example: time 0.5 and duration 3 give a hold of 3 − 2×0.5 = 2
		// seconds.
		if (DataController.PlayerData.IsMusic () && musicSource.isPlaying) {
			isFading = true;
			musicSource.DOFade (value, time).OnComplete (() => {
				musicSource.DOFade(1, time).SetDelay(duration - 2*time).OnComplete(() =>{
					isFading = false;
					PlayMusic();
				});
			});
		}
    }

	public void PlayMusic()
	{
		if (DataController.PlayerData.IsMusic ()) {
			if(isFading){
				return;
			}

			// A stopped track starts at volume 0 and fades in over 0.5 seconds. A track that is
			// already playing only fades back to 1 if its volume was lowered. Both fades are
			// tagged with tween id 99.
			if(!musicSource.isPlaying){
				musicSource.volume = 0;
				musicSource.Play();
				musicSource.DOFade(1, 0.5f).SetId(99);
			} else if(musicSource.volume != 1){
				musicSource.DOFade(1, 0.5f).SetId(99);
			}
		} 
    }

	public void ToggleChristmas()
	{
		// Starts or restores the music through PlayMusic when the music setting is on.
		if (DataController.PlayerData.IsMusic()) {
			PlayMusic ();
		} 
	}

	public void StopMusicInstant()
	{
		if(musicSource.isPlaying){
			musicSource.Stop();
		}
	}
}
