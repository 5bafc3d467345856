using UnityEngine;

/// <summary>
/// The game's stored settings and progress, kept in PlayerPrefs. Sound and music states are 1 when
/// on and 0 when off; the music state is also the music volume.
/// </summary>
public static class PlayerPrefsManager {
	const string SOUND_KEY = "sound";
	const string MUSIC_KEY = "music";
	const string LANDED_KEY = "landed";
	const string BEST_SCORE_KEY = "best_score_";
	const string HELP_DONE_KEY = "help_done_";
	const string EXTRA_LIVES_KEY = "extra_lives";
	const string ADS_REMOVED_KEY = "ads_removed";

	/// <summary>
	/// Sound and music start on; what is already stored stays.
	/// </summary>
	public static void InitializePreferences() {
		if (!PlayerPrefs.HasKey(SOUND_KEY)) {
			PlayerPrefs.SetFloat(SOUND_KEY, 1f);
		}
		if (!PlayerPrefs.HasKey(MUSIC_KEY)) {
			PlayerPrefs.SetFloat(MUSIC_KEY, 1f);
		}
	}

	public static float GetSoundState() {
		return PlayerPrefs.GetFloat(SOUND_KEY);
	}

	public static float GetMusicState() {
		return PlayerPrefs.GetFloat(MUSIC_KEY);
	}

	/// <summary>
	/// Boats landed on all islands together; it unlocks islands 2 and 3.
	/// </summary>
	public static int GetLanded() {
		return PlayerPrefs.GetInt(LANDED_KEY);
	}

	public static void SetLanded(int landed) {
		PlayerPrefs.SetInt(LANDED_KEY, landed);
	}

	public static int GetBestScore(int level) {
		return PlayerPrefs.GetInt(BEST_SCORE_KEY + level);
	}

	public static void SetBestScore(int level, int score) {
		PlayerPrefs.SetInt(BEST_SCORE_KEY + level, score);
	}

	/// <summary>
	/// 1 once the help window of the level was closed.
	/// </summary>
	public static int GetHelpDone(int level) {
		return PlayerPrefs.GetInt(HELP_DONE_KEY + level);
	}

	public static void SetHelpDone(int level) {
		PlayerPrefs.SetInt(HELP_DONE_KEY + level, 1);
	}

	public static int GetExtraLives() {
		return PlayerPrefs.GetInt(EXTRA_LIVES_KEY);
	}

	public static void SetExtraLives(int extraLives) {
		PlayerPrefs.SetInt(EXTRA_LIVES_KEY, extraLives);
	}

	/// <summary>
	/// 1 once a purchase removed the ads.
	/// </summary>
	public static int GetAdsRemoved() {
		return PlayerPrefs.GetInt(ADS_REMOVED_KEY);
	}

	public static void SetAdsRemoved() {
		PlayerPrefs.SetInt(ADS_REMOVED_KEY, 1);
	}
}
