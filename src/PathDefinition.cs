/*
 * Ordered waypoints for a moving object. GetPathEnumerator walks them back and forth forever, and
 * in the editor OnDrawGizmos draws the path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PathDefinition : MonoBehaviour {
	public Transform[] Points;
	/// <summary>
	/// Yields nothing for a null or empty array and repeats the only point forever for a single
	/// point. Otherwise it bounces, so 3 points give 0,1,2,1,0,1… The enumerator never ends, so the
	/// caller decides when to stop.
	/// </summary>
	public IEnumerator<Transform> GetPathEnumerator() {
		if (Points == null || Points.Length < 1) {
			yield break;
		}
		var direction = 1;
		var index = 0;
		while (true) {
			yield return Points[index];
			if (Points.Length == 1) {
				continue;
			}
			if (index <= 0) {
				direction = 1;
			} else if (index >= Points.Length - 1) {
				direction = -1;
			}
			index = index + direction;
		}
	}
	public void OnDrawGizmos() {
		if (Points == null || Points.Length < 2) {
			return;
		}
		// Null slots are dropped first, so the points on either side of an empty slot are joined
		// directly.
		var points = Points
			.Where(t => t != null)
			.ToList();
		if (points.Count < 2) {
			return;
		}
		for (var i = 1; i < points.Count; i++) {
			Gizmos.DrawLine(points[i - 1].transform.position, points[i].transform.position);
		}
	}
}
