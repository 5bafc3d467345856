/*
 * Runs one level. On Start it resets the shared GameManager score and landed count, maps the
 * camera view to world corners and moves spawn points just off-screen. It then starts a coroutine
 * that keeps adding tornadoes and boats until GameManager reports the game over. Spawn limits and
 * delays grow with GameManager.boatsLanded and levelNo, and each new boat takes the colour of a
 * random Anchor in the scene. Each physics step flags boats that are close to another boat and
 * refreshes the extra-life icons. Public methods serve buttons and other components: pause, speed,
 * scene loads, sounds, shots, enemy ship respawn, and game over, which ends the spawn loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour {
	[SerializeField]
	private GameObject pausePanel;
	[SerializeField]
	private GameObject helpWindow;
	[SerializeField]
	private GameObject winScreen;
	[SerializeField]
	private GameObject loseScreen;
	private GameObject extra1live;
	private GameObject extra2lives;
	private GameObject[] spawningPoints;
	/// <summary>
	/// Index of the chosen spawn point and of the previous one. Both start at 0, so the first boat
	/// never uses point 0 and no two boats in a row share a point.
	/// </summary>
	private int spawningPointId;
	private int lastSpawningPointId;
	private float minX, maxX, minY, maxY;
	[HideInInspector]
	public Vector2 bottomLeftCorner, upperRightCorner;
	GameObject newBoat;
	Boat[] boatsInGame;
	ArrayList allowedBoats;
	AdbmobManager admob;
	/// <summary>
	/// Number of boats found near another boat in the latest CheckCollisions pass.
	/// </summary>
	int boatsInDanger;
	AudioSource audioSource;
	[SerializeField]
	public AudioClip priximityAlert;
	[SerializeField]
	public AudioClip boatCollided;
	[SerializeField]
	public AudioClip cannonSound;
	[SerializeField]
	public AudioClip boatUnloadedSound;
	[SerializeField]
	public AudioClip victorySound;
	/// <summary>
	/// Set at the end of Start; until then CheckCollisions returns at once.
	/// </summary>
	private bool isGameStarted;
	Anchor[] anchor;
	[SerializeField]
	private GameObject[] uiButtons;
	GameObject shotExplosion;
	GameObject bullet;
	[HideInInspector]
	public GameObject shipExplosion;

	[Header("LEVEL SETTINGS")]
	public int levelNo;

	[SerializeField]
	private GameObject[] boats;
	[SerializeField]
	private GameObject[] enemyBoatsPaths;
	GameObject enemyShip;

	[HideInInspector]
	public int BoatsLanded { get; set; }
	MusicManager musicManager;
	/// <summary>
	/// Spawn pacing values, rewritten by LaunchBoatIE on each loop pass from the landed count.
	/// </summary>
	private float minSecToNextBoat;
	private float maxSecToNextBoat;
	private int boatsAllowedInGame;
	private int tornadosAllowedInGame;
	private Tornado[] tornadosInGame;

	/// <summary>
	/// Caches scene managers and the explosion prefab in Awake, so shipExplosion is ready before
	/// any component's Start reads it.
	/// </summary>
	private void Awake() {
		admob = FindObjectOfType<AdbmobManager>();
		audioSource = GetComponent<AudioSource>();
		musicManager = FindObjectOfType<MusicManager>();
		shipExplosion = (GameObject)Resources.Load("Prefabs/Explosion");
	}
	/// <summary>
	/// Spawn points are pushed this far outside the screen edge, and new-boat warnings are drawn
	/// moveNewBoatWarning inside it.
	/// </summary>
	private float moveSpawnPoint = 1f;
	private float moveNewBoatWarning = 0.5f;

	private void Start() {
		// These GameManager values are static and outlive scene reloads, so each level start
		// zeroes them.
		GameManager.instance.SetGameOver(false);
		GameManager.score = 0;
		GameManager.boatsLanded = 0;
		spawningPoints = GameObject.FindGameObjectsWithTag("Spawning Point");
		anchor = FindObjectsOfType<Anchor>();
		// Must run before SetSpawningPoints and the spawn loop, which both read the corners.
		CalculateScreen();
		SetSpawningPoints();

		// The coroutine runs up to its first yield inside this call, so boatsInGame is filled
		// before isGameStarted lets CheckCollisions iterate it.
		StartCoroutine(LaunchBoatIE());
		isGameStarted = true;
		// Time.timeScale is global and may still be 0 or 2 from the previous scene.
		Time.timeScale = 1f;
		BoatsLanded = 0;
		winScreen.SetActive(false);
		loseScreen.SetActive(false);
		ShowUiButtons();
		pausePanel.SetActive(false);
		if (enemyBoatsPaths.Length > 0) {
			CreateEnemyShip();
		}
		shotExplosion = (GameObject)Resources.Load("Prefabs/Shot Animation");
		bullet = (GameObject)Resources.Load("Prefabs/Bullet");

		// The help window freezes the game (timeScale 0) until help for this levelNo is recorded
		// as done; CloseHelpWindow records it and unfreezes.
		if (helpWindow != null) {
			helpWindow.SetActive(false);
			if (
			PlayerPrefsManager.GetHelpDone(levelNo) != 1) {
				helpWindow.SetActive(true);
				Time.timeScale = 0f;
			};
		};
		// Icons are found by exact object name.
		extra1live = GameObject.Find("1 extra live");
		extra2lives = GameObject.Find("2 extra lives");
		GameManager.ExtraLives = PlayerPrefsManager.GetExtraLives();
	}

	/// <summary>
	/// Each pass re-derives the limits from the landed count, adds at most one tornado and at most
	/// one boat, then waits.
	/// </summary>
	IEnumerator LaunchBoatIE() {
		while (!GameManager.instance.IsGameOver) {
			if (GameManager.boatsLanded > 20) {
				minSecToNextBoat = 0f;
				maxSecToNextBoat = 2f;
				// Division is integer, so CeilToInt has nothing to round. With 35 landed and
				// levelNo 1: 3+2+1 = 6. With 95 landed and levelNo 2: 9+2+2 = 13, over 10, so the
				// limit becomes 12.
				boatsAllowedInGame = Mathf.CeilToInt(GameManager.boatsLanded / 10) + 2 + levelNo;
				if (boatsAllowedInGame > 10) {
					boatsAllowedInGame = 10 + levelNo;
				}
				tornadosAllowedInGame = 1 + levelNo;
			} else if (GameManager.boatsLanded > 10) {
				minSecToNextBoat = 2f;
				maxSecToNextBoat = 4f;
				boatsAllowedInGame = 3 + levelNo;
				tornadosAllowedInGame = levelNo;
			} else if (GameManager.boatsLanded > 7) {
				minSecToNextBoat = 3f;
				maxSecToNextBoat = 4f;
				boatsAllowedInGame = 2 + levelNo;
			} else if (GameManager.boatsLanded > 3) {
				minSecToNextBoat = 3f;
				maxSecToNextBoat = 4f;
				boatsAllowedInGame = 1 + levelNo;
			} else {
				minSecToNextBoat = 0f;
				maxSecToNextBoat = 0f;
				boatsAllowedInGame = levelNo;
				tornadosAllowedInGame = -1 + levelNo;
			}
			tornadosInGame = FindObjectsOfType<Tornado>();
			// Adds at most one tornado per pass, even when several are missing.
			if (tornadosInGame.Length < tornadosAllowedInGame) {
				GameObject torn = (GameObject)Resources.Load("Prefabs/Tornado");
				Instantiate(torn);
			}
			boatsInGame = FindObjectsOfType<Boat>();
			if (boatsInGame.Length < boatsAllowedInGame) {
				// Re-rolls until the point differs from the last one used.
				while (spawningPointId == lastSpawningPointId) {
					spawningPointId = Random.Range(0, spawningPoints.Length);
				}
				lastSpawningPointId = spawningPointId;
				GameObject spawningPoint = spawningPoints[spawningPointId];
				// The warning animation appears one second before the boat and is destroyed after
				// two seconds.
				Vector2 warningPosition = CalculateNewBoatWarningPosition(spawningPoint);
				GameObject newBoatWarning = (GameObject)Resources.Load("Prefabs/New Boat Warning");
				GameObject newBoatWarningInst = Instantiate(newBoatWarning, warningPosition, Quaternion.identity);
				newBoatWarningInst.gameObject.GetComponent<Animator>().Play("NewBoatWarning");
				Destroy(newBoatWarningInst, 2f);
				yield return new WaitForSeconds(1f);
				// The first boats.Length spawns follow the prefab order, indexed by the landed
				// count: with 2 landed the boat is boats[2]. After that the prefab is random.
				if (GameManager.boatsLanded < boats.Length) {
					newBoat = Instantiate(boats[GameManager.boatsLanded], spawningPoint.transform.position, spawningPoint.transform.rotation);
				} else {
					newBoat = Instantiate(boats[Random.Range(0, boats.Length)], spawningPoint.transform.position, spawningPoint.transform.rotation);
				}
				// Copying a random anchor's colour means every boat matches at least one anchor
				// present in the scene. The colour goes to the Boat component and to its helmets.
				switch (anchor[Random.Range(0, anchor.Length)].GetComponent<Anchor>().anchorColor) {
					case Anchor.AnchorColor.Green:
						newBoat.GetComponentInChildren<Boat>().boatColor = Boat.BoatColor.Green;
						newBoat.GetComponentInChildren<Boat>().SetHelmetsColor(Boat.BoatColor.Green);
						break;
					case Anchor.AnchorColor.Orange:
						newBoat.GetComponentInChildren<Boat>().boatColor = Boat.BoatColor.Orange;
						newBoat.GetComponentInChildren<Boat>().SetHelmetsColor(Boat.BoatColor.Orange);
						break;
					case Anchor.AnchorColor.Purple:
						newBoat.GetComponentInChildren<Boat>().boatColor = Boat.BoatColor.Purple;
						newBoat.GetComponentInChildren<Boat>().SetHelmetsColor(Boat.BoatColor.Purple);
						break;
				}
				// WaitForSeconds uses scaled time, so a pause (timeScale 0) holds the loop and
				// double speed halves the delays.
				yield return new WaitForSeconds(Random.Range(minSecToNextBoat, maxSecToNextBoat));
			}
			// Short poll when nothing was spawned this pass.
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void FixedUpdate() {
		CheckCollisions();
		DisplayExtraLives();
	}

	/// <summary>
	/// Shows two icons for 2 lives, one icon for 1, and none for any other value.
	/// </summary>
	private void DisplayExtraLives() {
		if (GameManager.ExtraLives == 2) {
			extra1live.gameObject.SetActive(true);
			extra2lives.gameObject.SetActive(true);
		} else if (GameManager.ExtraLives == 1) {
			extra1live.gameObject.SetActive(true);
			extra2lives.gameObject.SetActive(false);
		} else {
			extra1live.gameObject.SetActive(false);
			extra2lives.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Compares every boat pair. A boat is marked in danger at its first neighbour within
	/// GameManager.dangerDistance and counted once, so a single close pair gives boatsInDanger 2.
	/// It uses the boatsInGame snapshot from the last spawn-loop pass.
	/// </summary>
	private void CheckCollisions() {
		if (!isGameStarted) {
			return;
		}
		// The count is zeroed before the game-over check, so a finished game reports no boats in
		// danger.
		boatsInDanger = 0;
		if (GameManager.instance.IsGameOver) {
			return;
		}
		foreach (Boat boat in boatsInGame) {
			boat.isInDanger = false;
			if (boat == null) {
				break;
			}
			foreach (Boat otherBoat in boatsInGame) {
				if (otherBoat == null) {
					break;
				}
				if (otherBoat != boat) {
					float distance = Vector2.Distance(boat.transform.position, otherBoat.transform.position);
					if (distance <= GameManager.dangerDistance) {
						boat.isInDanger = true;
						boatsInDanger++;
						break;
					}
					boat.isInDanger = false;
				}
			}
		}
		// Only plays when the sound setting is 1. The non-looping alert restarts whenever it ends
		// while any boat is in danger, and stops once none is.
		if (PlayerPrefsManager.GetSoundState() == 1f) {
			if (boatsInDanger > 0) {
				audioSource.clip = priximityAlert;
				audioSource.loop = false;
				if (!audioSource.isPlaying) {
					audioSource.Play();
				}
			} else if (audioSource.isPlaying) {
				audioSource.Stop();
			}
		}
	}

	/// <summary>
	/// Viewport (0,0) and (1,1) at GameManager.camDistance give the world-space bottom-left and
	/// top-right corners.
	/// </summary>
	private void CalculateScreen() {
		bottomLeftCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, GameManager.camDistance));
		upperRightCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, GameManager.camDistance));
	}

	/// <summary>
	/// Checks x before y. A point right of the screen (edge x 9, point x 10) gets x 8.5. A point
	/// inside the screen matches no branch and returns (0,0).
	/// </summary>
	private Vector2 CalculateNewBoatWarningPosition(GameObject spawningPoint) {
		float x = spawningPoint.transform.position.x;
		float y = spawningPoint.transform.position.y;
		Vector2 vector = new Vector2();

		if (x > upperRightCorner.x) {
			vector = new Vector2(upperRightCorner.x - moveNewBoatWarning, y);
		} else if (x < bottomLeftCorner.x) {
			vector = new Vector2(bottomLeftCorner.x + moveNewBoatWarning, y);
		} else if (y > upperRightCorner.y) {
			vector = new Vector2(x, upperRightCorner.y - moveNewBoatWarning);
		} else if (y < bottomLeftCorner.y) {
			vector = new Vector2(x, bottomLeftCorner.y + moveNewBoatWarning);
		}
		return vector;
	}

	/// <summary>
	/// Moves only off-screen points, to exactly moveSpawnPoint beyond the nearest edge. With the
	/// right edge at x 9, a point at x 15 moves to x 10 and keeps its y.
	/// </summary>
	private void SetSpawningPoints() {
		foreach (GameObject spawningPoint in spawningPoints) {
			float x = spawningPoint.transform.position.x;
			float y = spawningPoint.transform.position.y;

			if (x > upperRightCorner.x) {
				spawningPoint.transform.position = new Vector2(upperRightCorner.x + moveSpawnPoint, y);
			} else if (x < bottomLeftCorner.x) {
				spawningPoint.transform.position = new Vector2(bottomLeftCorner.x - moveSpawnPoint, y);
			} else if (y > upperRightCorner.y) {
				spawningPoint.transform.position = new Vector2(x, upperRightCorner.y + moveSpawnPoint);
			} else if (y < bottomLeftCorner.y) {
				spawningPoint.transform.position = new Vector2(x, bottomLeftCorner.y - moveSpawnPoint);
			}
		}
	}
	/// <summary>
	/// ShowPause/HidePause and PauseGame/ResumeGame toggle the same panel and timeScale.
	/// </summary>
	public void ShowPause() {
		pausePanel.gameObject.SetActive(true);
		Time.timeScale = 0f;
	}
	public void HidePause() {
		pausePanel.gameObject.SetActive(false);
		Time.timeScale = 1;
	}
	/// <summary>
	/// Resets timeScale first, because it persists into the loaded scene.
	/// </summary>
	public void BackToMenu() {
		Time.timeScale = 1;
		SceneManager.LoadScene("01_choose_island");
	}
	/// <summary>
	/// The flag check prevents a second game over from starting another coroutine.
	/// </summary>
	public void GameOver() {
		if (!GameManager.instance.IsGameOver) {
			StartCoroutine(GameOverIE());
			GameManager.instance.SetGameOver(true);
		}
	}

	/// <summary>
	/// Setting the flag before the wait ends the spawn loop at its next check. The lose screen,
	/// lost music and interstitial follow after one scaled second.
	/// </summary>
	IEnumerator GameOverIE() {
		GameManager.instance.SetGameOver(true);
		yield return new WaitForSeconds(1f);
		loseScreen.SetActive(true);
		musicManager.PlayLostMusic();
		admob.ShowInterstitial();
	}
	public void Restart() {
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Reloads the level through Restart; unlike CloseHelpWindow it does not call SetHelpDone.
	/// </summary>
	public void HelpDone() {
		Restart();
	}

	public void GoToMainScreen() {
		SceneManager.LoadScene("00_start");
	}
	private void ShowUiButtons() {
		foreach (GameObject button in uiButtons) {
			button.SetActive(true);
		}
	}
	private void HideUiButtons() {
		foreach (GameObject button in uiButtons) {
			button.SetActive(false);
		}
	}

	public void PauseGame() {
		pausePanel.SetActive(true);
		Time.timeScale = 0f;
	}
	public void ResumeGame() {
		pausePanel.SetActive(false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Toggles between normal and double speed. Any other value, including 0 while paused, becomes
	/// 1.
	/// </summary>
	public void ChangeGameSpeed() {
		if (Time.timeScale == 1f) {
			Time.timeScale = 2f;
		} else {
			Time.timeScale = 1f;
		}
	}
	/// <summary>
	/// The muzzle effect is removed after half a second; the bullet gets its target through
	/// SetDestination.
	/// </summary>
	public void ShotBullet(Vector2 start, Vector2 end) {
		if (PlayerPrefsManager.GetSoundState() == 1) {
			AudioSource.PlayClipAtPoint(cannonSound, transform.position);
		}
		GameObject shot = Instantiate(shotExplosion, start, Quaternion.identity);
		Destroy(shot, 0.5f);
		GameObject b = Instantiate(bullet, start, Quaternion.identity);
		b.GetComponent<Bullet>().SetDestination(end);
	}

	private void CreateEnemyShip() {
		enemyShip = Instantiate(enemyBoatsPaths[Random.Range(0, enemyBoatsPaths.Length)]);
	}

	/// <summary>
	/// The current ship is removed after 0.3 s. A replacement with a random path prefab appears
	/// after GameManager.RecreateEnemyShipTime scaled seconds.
	/// </summary>
	public void DestroyEnemyShipAndCreateNew() {
		Destroy(enemyShip, 0.3f);
		StartCoroutine(RecreateEnemyShip());
	}

	IEnumerator RecreateEnemyShip() {
		yield return new WaitForSeconds(GameManager.RecreateEnemyShipTime);
		enemyShip = Instantiate(enemyBoatsPaths[Random.Range(0, enemyBoatsPaths.Length)]);
	}

	public void PlayUnloadedSound() {
		if (PlayerPrefsManager.GetSoundState() == 1) {
			AudioSource.PlayClipAtPoint(boatUnloadedSound, transform.position);
		}
	}
	public void CloseHelpWindow() {
		if (helpWindow != null) {
			PlayerPrefsManager.SetHelpDone(levelNo);
			helpWindow.SetActive(false);
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// The decrement waits 0.2 s and only happens if ExtraLives still equals the value the caller
	/// saw. With ExtraLives 2, two calls passing 2 remove one life: the second sees 1.
	/// </summary>
	public void RemoveLive(int oldValue) {
		StartCoroutine(RemoveLiveIE(oldValue));
	}

	IEnumerator RemoveLiveIE(int oldValue) {
		yield return new WaitForSeconds(0.2f);
		if (oldValue == GameManager.ExtraLives) {
			GameManager.ExtraLives--;
		}
	}

	public void PlayBoatsCollidedSound() {
		if (PlayerPrefsManager.GetSoundState() == 1) {
			AudioSource.PlayClipAtPoint(boatCollided, transform.position);
		}
	}
	public void PlayBoatsExplosionSound() {
		if (PlayerPrefsManager.GetSoundState() == 1) {
			AudioSource.PlayClipAtPoint(cannonSound, transform.position);
		}
	}

	/// <summary>
	/// Unlike Restart it leaves timeScale alone; Start sets it back to 1 in the reloaded scene.
	/// </summary>
	public void RestartLevel() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
