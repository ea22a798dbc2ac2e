/*
 * Plays background music and effect sounds through AudioSources assigned in the inspector. A music
 * change sets the clip on BgmSource and fades it in from silence over 0.6 seconds, and
 * FadeOutMusic ramps the current volume down to 0 and then stops the source. Both fades first stop
 * every coroutine on this component, so a new fade cancels one that is still running.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoSingleton<AudioManager> {

	public AudioSource BgmSource;
	public AudioClip music_mainMenu;
	public AudioClip music_inGame;

	public AudioSource auido_alert;
	public AudioSource audio_click;
	public AudioSource audio_crumble;
	public AudioSource audio_coin;

	// Use this for initialization
	void Start () {
	
	}

	public void PlayMainMenu()
	{
		BgmSource.clip = music_mainMenu;
		FadeIn (BgmSource,1);
	}

	public void PlayInGame()
	{
		BgmSource.clip = music_inGame;
		FadeIn (BgmSource,1);
	}
	
    public void Alert(bool val)
	{
		// Keeps mute as the inverse of val, so the alert is heard while on and muted while off;
		// the test avoids writing a value that is already correct.
		if (auido_alert.mute == val) {
			auido_alert.mute = !val;
		}

		if (val) {

			if (!auido_alert.isPlaying) {
				auido_alert.Play ();
			}
				
		} else {
			if (auido_alert.isPlaying) {
				auido_alert.Stop ();
			}
		}
	}

	void FadeIn(AudioSource source,float volume)
	{
		// Cancelling the running fade first keeps two coroutines from writing the volume in the
		// same frames.
		StopAllCoroutines ();
		StartCoroutine (FadeIn_Enum(source,volume));
	}

	IEnumerator FadeIn_Enum(AudioSource source,float volume)
	{
		source.Stop ();
		float needTime = 0.6f;
		float passTime = 0;
		float orgVolume = 0;
		source.Play ();
		while (passTime < needTime) {
			// lep goes from 0 toward 1, so at 0.3 s elapsed it is 0.5 and the volume is half the
			// target; the assignment after the loop sets the exact target, because the last frame
			// usually stops short of 1.
			float lep = passTime / needTime;
			source.volume = Mathf.Lerp (orgVolume,volume,lep);
			passTime += Time.deltaTime;
			yield return null;
		}
		source.volume = volume;
	}

	public void FadeOutMusic()
	{
		StopAllCoroutines ();
		StartCoroutine (FadeOut_Enum(BgmSource));
	}

	IEnumerator FadeOut_Enum(AudioSource source)
	{
		float needTime = 0.6f;
		float passTime = 0;
		// Starting from the present volume means a fade-out that interrupts a half-done fade-in
		// begins at that partial level.
		float orgVolume = source.volume;
		while (passTime < needTime) {
			float lep = passTime / needTime;
			source.volume = Mathf.Lerp (orgVolume,0,lep);
			passTime += Time.deltaTime;
			yield return null;
		}
		source.volume = 0;
		source.Stop ();
	}

	public void PlayClickSound()
	{
		audio_click.Play ();
	}

	public void PlayCrumble()
	{
		audio_crumble.Play ();
	}

	public void PlayCoin()
	{
		audio_coin.Play ();
	}

	public override void Release ()
	{
		
	}
}
