using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boat sails forward, the way its spawning point faced, until the player draws it a path: a
/// press on the boat, a drag and a release. On an anchor of its colour it unloads its helmets and
/// is counted as landed; a touch with another boat costs an extra life or ends the game.
/// </summary>
public class Boat : MonoBehaviour {
	public enum BoatColor {
		Green,
		Orange,
		Purple
	}

	public BoatColor boatColor;
	[HideInInspector]
	public bool isInDanger;
	[SerializeField]
	private float speed = 0.5f;

	GamePlayManager gamePlayManager;
	SpriteRenderer spriteRenderer;
	CircleCollider2D circleCollider;
	List<Vector3> path = new List<Vector3>();
	List<Vector3> drawnPoints;
	bool isOnScreen;
	bool isDocked;
	bool isCaught;

	void Awake() {
		gamePlayManager = FindObjectOfType<GamePlayManager>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		circleCollider = GetComponent<CircleCollider2D>();
	}

	public void SetHelmetsColor(BoatColor color) {
		foreach (Helmet helmet in GetComponentsInChildren<Helmet>()) {
			helmet.SetHelmetColor(color.ToString().ToLower());
		}
	}

	void Update() {
		// A boat in danger turns red.
		spriteRenderer.color = isInDanger ? Color.red : Color.white;
		if (GameManager.instance.IsGameOver || isDocked || isCaught) {
			return;
		}
		DrawPath();
		Sail();
	}

	/// <summary>
	/// A press on this boat starts a new path; each frame of the drag adds the pointer's point, and
	/// the release smooths them into the path that the boat follows.
	/// </summary>
	void DrawPath() {
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		point.z = 0f;
		if (Input.GetMouseButtonDown(0) && Physics2D.OverlapPoint(point) == circleCollider) {
			drawnPoints = new List<Vector3>();
		}
		if (drawnPoints == null) {
			return;
		}
		if (Input.GetMouseButton(0)) {
			drawnPoints.Add(point);
		} else if (Input.GetMouseButtonUp(0)) {
			path = Curver.MakeSmoothCurve(drawnPoints, 1f);
			drawnPoints = null;
		}
	}

	void Sail() {
		if (path.Count > 0) {
			Vector3 toPoint = path[0] - transform.position;
			toPoint.z = 0f;
			if (toPoint.magnitude < 0.1f) {
				path.RemoveAt(0);
				return;
			}
			TurnTo(toPoint);
		}
		transform.position += transform.up * speed * Time.deltaTime;
		KeepOnScreen();
	}

	void TurnTo(Vector3 direction) {
		transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f, Vector3.forward);
	}

	/// <summary>
	/// Once on screen the boat stays inside the corners: at an edge it drops its path and turns back.
	/// </summary>
	void KeepOnScreen() {
		Vector3 position = transform.position;
		Vector2 min = gamePlayManager.bottomLeftCorner;
		Vector2 max = gamePlayManager.upperRightCorner;
		bool outX = position.x < min.x || position.x > max.x;
		bool outY = position.y < min.y || position.y > max.y;
		if (!outX && !outY) {
			isOnScreen = true;
		} else if (isOnScreen) {
			Vector3 heading = transform.up;
			if (outX && (position.x < min.x) == (heading.x < 0f)) {
				heading.x = -heading.x;
			}
			if (outY && (position.y < min.y) == (heading.y < 0f)) {
				heading.y = -heading.y;
			}
			path.Clear();
			TurnTo(heading);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		Anchor anchor = other.GetComponent<Anchor>();
		if (other.GetComponent<Boat>() != null) {
			Collide();
		} else if (anchor != null && anchor.anchorColor.ToString() == boatColor.ToString() && !isDocked) {
			StartCoroutine(UnloadIE());
		} else if (other.GetComponent<Tornado>() != null && !isDocked && !isCaught) {
			StartCoroutine(CaughtIE());
		}
	}

	/// <summary>
	/// Both boats of a collision get here. With an extra life each reports the count that it saw, so
	/// that RemoveLive takes one life for the pair, and both explode; without one the game is lost.
	/// </summary>
	void Collide() {
		if (GameManager.ExtraLives > 0) {
			gamePlayManager.RemoveLive(GameManager.ExtraLives);
			Destroy(Instantiate(gamePlayManager.shipExplosion, transform.position, Quaternion.identity), 1f);
			gamePlayManager.PlayBoatsExplosionSound();
			Destroy(gameObject);
		} else {
			gamePlayManager.PlayBoatsCollidedSound();
			gamePlayManager.GameOver();
		}
	}

	/// <summary>
	/// One helmet every GameManager.helmetUnloadingTime seconds, then the landing is counted: in
	/// the level's counters, the stored total and the level's best score.
	/// </summary>
	IEnumerator UnloadIE() {
		isDocked = true;
		path.Clear();
		foreach (Helmet helmet in GetComponentsInChildren<Helmet>()) {
			yield return new WaitForSeconds(GameManager.helmetUnloadingTime);
			Destroy(helmet.gameObject);
			gamePlayManager.PlayUnloadedSound();
		}
		GameManager.boatsLanded++;
		GameManager.score++;
		PlayerPrefsManager.SetLanded(PlayerPrefsManager.GetLanded() + 1);
		if (GameManager.score > PlayerPrefsManager.GetBestScore(gamePlayManager.levelNo)) {
			PlayerPrefsManager.SetBestScore(gamePlayManager.levelNo, GameManager.score);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// A tornado takes the boat's path and spins it in place for GameManager.tornadoCatchTime seconds.
	/// </summary>
	IEnumerator CaughtIE() {
		isCaught = true;
		path.Clear();
		float releaseTime = Time.time + GameManager.tornadoCatchTime;
		while (Time.time < releaseTime) {
			transform.rotation = transform.rotation * Quaternion.AngleAxis(GameManager.tornadoRotationSpeed * Time.deltaTime, Vector3.forward);
			yield return null;
		}
		isCaught = false;
	}
}
