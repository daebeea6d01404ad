/*
 * Awake sets the static Instance. PlaySound loads the clip from Resources by name on every call
 * and plays it on the effect source. The mute methods switch the music and effect sources together
 * or one at a time.
 */
using UnityEngine;

/// <summary>
/// Plays the named sound effects and mutes the music and effect sources.
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region variable

	public static SoundManager Instance;

	[SerializeField] private AudioSource bgmSource;
	[SerializeField] private AudioSource sfxSource;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Function

	public void PlaySound(string soundName, float volume = 1f)
	{
		// While effects are muted, the clip is not loaded from Resources at all.
		if (sfxSource.mute) return;
		sfxSource.PlayOneShot(Resources.Load<AudioClip>(soundName), volume);
	}

	public void MuteAllSound(bool mute)
	{
		MuteBgm(mute);
		MuteSoundEffect(mute);
	}

	public void MuteBgm(bool mute)
	{
		bgmSource.mute = mute;
	}

	public void MuteSoundEffect(bool mute)
	{
		sfxSource.mute = mute;
	}

	#endregion
}
