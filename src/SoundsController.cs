using UnityEngine;

/// <summary>
/// Plays effects one-shot from one table of clips and the music on a second, looping source.
/// Clips table (index: what plays):
///  0 stopwatch, 1-3 axe (missed hit), 4 three-two-one, 5 impact, 6-8 lucky shot, 9 nice,
///  10 countdown step, 11-12 great end, 13 missed, 14 uwuw, 15 star 1, 16 star 2, 17 money,
///  18 button tap, 19 cloth category tap, 20 cloth put on, 21 refresh money, 22 owned axe
///  selected, 23 axe buy, 24 pause, 25 page change, 26 level up, 27 idle normal,
///  28 confirm-to-axe voice, 29 you-can-better voice, 30 new gloves, 31 new hat, 32 new jacket,
///  33 new head, 34 new pants, 35 new shoes.
/// </summary>
public class SoundsController : MonoBehaviour {

	public AudioClip[] Clips;
	public AudioClip MenuMusic;
	public AudioClip[] Backgrounds;

	private AudioSource Effects;
	private AudioSource Music;

	public enum IN_GAME_SOUNDS
	{
		STOPWATCH = 0, AXE = 1, IMPACT = 5, LUCKY_SHOT = 6, NIOCE = 9, GREAT_END = 11,
		MISSED = 13, UWUW = 14, STAR_1 = 15, STAR_2 = 16, MONEY = 17
	}

	void Awake()
	{
		Effects = gameObject.AddComponent<AudioSource>();
		Music = gameObject.AddComponent<AudioSource>();
		Music.loop = true;
	}

	public void PlaySound(int index)
	{
		Effects.PlayOneShot(Clips[index]);
	}

	/// <summary>
	/// Menu music; left alone when it is already playing.
	/// </summary>
	public void PlayBackground()
	{
		if ((Music.clip == MenuMusic) && (Music.isPlaying))
			return;
		PlayMusic(MenuMusic);
	}

	public void PlayBackground(int index)
	{
		PlayMusic(Backgrounds[index]);
	}

	public void StopBackground()
	{
		Music.Stop();
	}

	void PlayMusic(AudioClip clip)
	{
		Music.clip = clip;
		Music.Play();
	}
}

public enum SoundKeys
{
	ThreeTwoOne = 4, ButtonTap = 18, RefreshMoney = 21, AxeBuy = 23, PauseClip = 24,
	LevelUp = 26, IdleNormal = 27, ConfirmToAxeVoice = 28, YouCanBetterVoice = 29
}

public static class InGameSoundsExtensions
{
	/// <summary>
	/// The index of one clip of the group, picked at random: AXE and LUCKY_SHOT have 3 clips,
	/// GREAT_END 2, the others 1.
	/// </summary>
	public static int GetRandom(this SoundsController.IN_GAME_SOUNDS sound)
	{
		int size = 1;
		switch (sound)
		{
			case SoundsController.IN_GAME_SOUNDS.AXE:
			case SoundsController.IN_GAME_SOUNDS.LUCKY_SHOT:
				size = 3;
				break;
			case SoundsController.IN_GAME_SOUNDS.GREAT_END:
				size = 2;
				break;
		}
		return (int)sound + Random.Range(0, size);
	}
}
