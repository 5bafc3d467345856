using UnityEngine;

/// <summary>
/// A cannon ball fired by a boat at the transport ship. It flies from where it was made to its
/// destination at GameManager.bulletSpeed and is removed there, unless the ship took it first.
/// </summary>
public class Bullet : MonoBehaviour {
	Vector3 destination;

	public void SetDestination(Vector2 target) {
		destination = target;
	}

	void Update() {
		Vector3 toDestination = destination - transform.position;
		float step = GameManager.bulletSpeed * Time.deltaTime;
		if (toDestination.magnitude <= step) {
			transform.position = destination;
			Destroy(gameObject);
		} else {
			transform.position += toDestination.normalized * step;
		}
	}
}
