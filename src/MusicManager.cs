/*
 * Background music player that survives scene loads as a single instance. On start and on every
 * scene load it plays a random looping track, except in build index 1, where the current track
 * keeps playing. Volume comes from the saved music setting, and PlayLostMusic switches to the lost
 * track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour {

	public static MusicManager Instance;

	public AudioClip[] levelMusicChangeArray;
	[SerializeField]
	AudioClip lostMusic;

	AudioSource audioSource;
	AudioClip thisLevelMusic;
	float musicState;
	void Awake () {
		MakeSingelton();
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// The first instance stays across loads; any later copy, such as one in a reloaded scene,
	/// destroys its own object.
	/// </summary>
	void MakeSingelton () {
		if (Instance != null) {
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	void Start() {
		PlayMusic();
	}
	void OnEnable() {
		SceneManager.sceneLoaded += OnSceneLoaded;
	}
	void OnDisable() {
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode) {
		PlayMusic();
	}

	public void PlayMusic() {
		musicState = PlayerPrefsManager.GetMusicState();
		int sceneIndex = SceneManager.GetActiveScene().buildIndex;
		// Returns before touching the source, so music from the previous scene carries on.
		if(sceneIndex == 1) {
			return;
		}
		AudioClip thisLevelMusic = levelMusicChangeArray[Random.Range(0, levelMusicChangeArray.Length)];
		if (thisLevelMusic) {
			audioSource.clip = thisLevelMusic;
			// The saved music state is used directly as volume, so 0 mutes.
			audioSource.volume = musicState;
			audioSource.loop = true;
			audioSource.Play();
		}
	}

	public void PlayLostMusic() {
		if(audioSource.isPlaying) {
			audioSource.Stop();
		}
		musicState = PlayerPrefsManager.GetMusicState();
		audioSource.clip = lostMusic;
		audioSource.volume = musicState;
		audioSource.loop = true;
		audioSource.Play();
	}

	/// <summary>
	/// Sets the volume only; the saved setting is not changed.
	/// </summary>
	public void ChangeVolume (float volume) {
		audioSource.volume = volume;
	}
}
