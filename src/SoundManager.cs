/*
 * Plays one-shot effect clips on gamePlayEffectsSource for the click, success and fail sounds and
 * fireworks, but only while UserPrefs.isSound is on. Muting sets the global AudioListener volume,
 * so it silences every source, the music included, until UNMUTESOUND sets the volume back to 1.
 */
using UnityEngine;

/// <summary>
/// Plays the sound of each SoundState while sound is on. Its own AudioSource is the music.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource vehicleEngineSoundSource;
	public AudioSource gamePlayEffectsSource;
	public AudioClip buttonClickSound;
	public AudioClip levelCompleteSound;
	public AudioClip levelFailSound;
	public AudioClip fireworksSound;

	public void PlaySound (GameManager.SoundState sound)
	{
		switch (sound) {
		case GameManager.SoundState.BUTTONCLICKSOUND:
			PlayEffect (buttonClickSound);
			break;
		case GameManager.SoundState.LEVELSUCCESSSOUND:
			PlayEffect (levelCompleteSound);
			break;
		case GameManager.SoundState.LEVELFAILSOUND:
			PlayEffect (levelFailSound);
			break;
		case GameManager.SoundState.MUTESOUND:
			AudioListener.volume = 0;
			break;
		case GameManager.SoundState.UNMUTESOUND:
			AudioListener.volume = 1;
			break;
		}
	}

	public void StopLevelCompleteSound ()
	{
		// Stopping this source also cuts off any other one-shot effect still playing on it.
		gamePlayEffectsSource.Stop ();
	}

	public void Fireworks ()
	{
		PlayEffect (fireworksSound);
	}

	void PlayEffect (AudioClip clip)
	{
		if (UserPrefs.isSound) {
			gamePlayEffectsSource.PlayOneShot (clip);
		}
	}
}
