using System;
using UnityEngine;

/// <summary>
/// Sound of the run scene, on the "SoundManager" object: one looping music source (normal, boss
/// and reward tracks) and one source per effect. The voice flag gates the effects and the music
/// flag the music; both start from GameSetting and follow UpdateSoundState.
/// </summary>
[Serializable]
public class SoundManager : MonoBehaviour
{
	// Music tracks by index: 0 normal, 1 boss (ChangeSoundMusic), 2 reward.
	private static readonly string[] strMusicPaths = { "SOUND/SOUND_BG", "SOUND/SOUND_BOSS", "SOUND/SOUND_REWARD" };
	// Effects: the CharacterSounds values first, then coin, bounce and boss hit.
	private static readonly string[] strEffectPaths = { "SOUND/SOUND_Footsteps", "SOUND/SOUND_JumpLand", "SOUND/SOUND_Coin", "SOUND/SOUND_Bounce", "SOUND/SOUND_BossBeAttack" };
	private const int MUSIC_REWARD = 2;
	private const int EFFECT_COIN = 2;
	private const int EFFECT_BOUNCE = 3;
	private const int EFFECT_BOSS_BE_ATTACK = 4;

	private AudioSource aMusicSource;
	private AudioClip[] aMusicClips;
	private AudioSource[] aEffectSources;
	private bool bVoiceOn;
	private bool bMusicOn;
	private int iMusicIndex;
	private bool bNewPlayer;

	public void Awake ()
	{
		bVoiceOn = GameSetting.s_bVoiceSet;
		bMusicOn = GameSetting.s_bMusicSet;

		aMusicSource = gameObject.AddComponent<AudioSource> ();
		aMusicSource.loop = true;
		aMusicSource.playOnAwake = false;
		aMusicClips = new AudioClip[strMusicPaths.Length];
		for (int i = 0; i < strMusicPaths.Length; i++) {
			aMusicClips [i] = Resources.Load (strMusicPaths [i], typeof(AudioClip)) as AudioClip;
		}

		aEffectSources = new AudioSource[strEffectPaths.Length];
		for (int i = 0; i < strEffectPaths.Length; i++) {
			aEffectSources [i] = gameObject.AddComponent<AudioSource> ();
			aEffectSources [i].clip = Resources.Load (strEffectPaths [i], typeof(AudioClip)) as AudioClip;
			aEffectSources [i].loop = false;
			aEffectSources [i].playOnAwake = false;
		}
	}

	/// <summary>
	/// state is {voice, music}. Music that is switched on starts the current track if it is not
	/// already playing; this is also how the run's music starts.
	/// </summary>
	public void UpdateSoundState (bool[] state)
	{
		bVoiceOn = state [0];
		bMusicOn = state [1];
		if (!bVoiceOn) {
			StopEffects ();
		}
		if (!bMusicOn) {
			aMusicSource.Stop ();
		} else if (!aMusicSource.isPlaying) {
			PlayMusic (iMusicIndex);
		}
	}

	/// <summary>
	/// The tutorial pauses the game at every step; while it runs the music keeps playing.
	/// </summary>
	public void InitNewPlayer (bool isNew)
	{
		bNewPlayer = isNew;
	}

	/// <summary>
	/// 0 normal track, 1 boss track.
	/// </summary>
	public void ChangeSoundMusic (int index)
	{
		PlayMusic (index);
	}

	public void PlayRewardMusic ()
	{
		PlayMusic (MUSIC_REWARD);
	}

	/// <summary>
	/// Restarts the current track (normal or boss) after a pause or a map change.
	/// </summary>
	public void ChangeBgSound ()
	{
		PlayMusic (iMusicIndex);
	}

	public void playSound (CharacterSounds sound)
	{
		PlayEffect ((int)sound);
	}

	public void PlayCoinSound ()
	{
		PlayEffect (EFFECT_COIN);
	}

	public void PlayBeBounce ()
	{
		PlayEffect (EFFECT_BOUNCE);
	}

	public void PlayBossBeAttack ()
	{
		PlayEffect (EFFECT_BOSS_BE_ATTACK);
	}

	public void stopAllSounds ()
	{
		StopEffects ();
		if (!bNewPlayer) {
			aMusicSource.Stop ();
		}
	}

	private void PlayMusic (int index)
	{
		iMusicIndex = index;
		aMusicSource.Stop ();
		aMusicSource.clip = aMusicClips [index];
		if (bMusicOn) {
			aMusicSource.Play ();
		}
	}

	private void PlayEffect (int index)
	{
		if (bVoiceOn) {
			aEffectSources [index].Play ();
		}
	}

	private void StopEffects ()
	{
		for (int i = 0; i < aEffectSources.Length; i++) {
			aEffectSources [i].Stop ();
		}
	}
}
