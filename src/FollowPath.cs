/*
 * Moves a Rigidbody2D boat along the points of a PathDefinition. Start snaps the boat to the first
 * point. Each Update turns and moves it toward the current point and advances the enumerator once
 * it is close enough.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowPath : MonoBehaviour
{
	private Rigidbody2D myBody;

	public PathDefinition Path;

	public float Speed;

	public float MaxDistanceToGoal;

	public float boatSpeed;

	private IEnumerator<Transform> _currentPoint;

    private Vector3 _startPosition;

	/// <summary>
	/// These are default values, which serialized inspector values override.
	/// </summary>
	public FollowPath()
	{
		this.Speed = 1f;
		this.MaxDistanceToGoal = 0.1f;
		this.boatSpeed = 0.5f;
	}

	private void Awake()
	{
		this.myBody = base.GetComponent<Rigidbody2D>();
	}

	public void RestartShip()
	{
		// Only the position is reset; _currentPoint keeps its target, so the boat heads for the
		// same point as before.
		base.transform.position = this.Path.Points[0].transform.position;
	}

	public void Start()
	{
		if (this.Path == null)
		{
			Debug.LogError("Path cannot be null", base.gameObject);
			return;
		}
		this._currentPoint = this.Path.GetPathEnumerator();
		this._currentPoint.MoveNext();
		if (this._currentPoint.Current == null)
		{
			return;
		}
		base.transform.position = this._currentPoint.Current.position;
        this._startPosition = base.transform.position;
	}

	public void Update()
	{
		if (this._currentPoint == null || this._currentPoint.Current == null)
		{
			return;
		}
		// Example: a target straight above gives direction (0,1) and an atan2 of 90°. Subtracting
		// 90 yields 0, keeping the sprite's up axis facing the target.
		Vector3 direction = (this._currentPoint.Current.position - base.transform.position).normalized;
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.AngleAxis(angle - 90f, Vector3.forward);
		// Using deltaTime as the slerp fraction makes the turn ease in gradually rather than snap.
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, targetRotation, 1f * Time.deltaTime);
		Vector3 newPosition = base.transform.position + direction * Time.deltaTime * this.boatSpeed;
		this.myBody.MovePosition(newPosition);
		float sqrDistance = (base.transform.position - this._currentPoint.Current.position).sqrMagnitude;
		// Squared distances avoid a square root. With 0.1, the boat advances once within 0.01
		// squared units.
		if (sqrDistance < this.MaxDistanceToGoal * this.MaxDistanceToGoal)
		{
			this._currentPoint.MoveNext();
		}
	}
}
