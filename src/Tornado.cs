using UnityEngine;

/// <summary>
/// A tornado appears somewhere on the play area, spins at GameManager.tornadoRotationSpeed and
/// drifts, turning back at the screen's edges. A boat that touches it is held (see Boat).
/// </summary>
public class Tornado : MonoBehaviour {
	[SerializeField]
	private float speed = 0.3f;
	GamePlayManager gamePlayManager;
	Vector3 direction;

	void Awake() {
		gamePlayManager = FindObjectOfType<GamePlayManager>();
	}

	void Start() {
		Vector2 min = gamePlayManager.bottomLeftCorner;
		Vector2 max = gamePlayManager.upperRightCorner;
		transform.position = new Vector2(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
		direction = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.up;
	}

	void Update() {
		transform.rotation = transform.rotation * Quaternion.AngleAxis(GameManager.tornadoRotationSpeed * Time.deltaTime, Vector3.forward);
		Vector3 position = transform.position + direction * speed * Time.deltaTime;
		if (position.x < gamePlayManager.bottomLeftCorner.x || position.x > gamePlayManager.upperRightCorner.x) {
			direction.x = -direction.x;
		}
		if (position.y < gamePlayManager.bottomLeftCorner.y || position.y > gamePlayManager.upperRightCorner.y) {
			direction.y = -direction.y;
		}
		transform.position = position;
	}
}
