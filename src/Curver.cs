/*
 * Turns a list of control points into a longer list of curve points. Most outputs repeat the input
 * points; the last few are evaluated as one Bezier curve over all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Curver : MonoBehaviour
{
	public static List<Vector3> MakeSmoothCurve(List<Vector3> arrayToCurve, float smoothness)
	{
		int i;
		List<Vector3> points;
		List<Vector3> curvedPoints;
		int pointsLength = 0;
		int curvedLength = 0;
		if (smoothness < 1f)
		{
			smoothness = 1f;
		}
		pointsLength = arrayToCurve.Count;
		// Example: 4 points and smoothness 2 give 7, and the loop emits 8 points with t = j/7.
		curvedLength = ((pointsLength * Mathf.RoundToInt(smoothness)) - 1);
		curvedPoints = new List<Vector3>(curvedLength);
		float t = 0f;
		for (int j = 0; j < curvedLength + 1; j++)
		{
			t = Mathf.InverseLerp(0f, curvedLength, j);
			points = new List<Vector3>(arrayToCurve);
			// Only the final six samples take the Bezier path. Earlier ones copy input point j /
			// smoothness, so j = 0 and 1 both give points[0].
			if (j <= curvedLength - 6)
			{
				curvedPoints.Add(points[j / Mathf.RoundToInt(smoothness)]);
			}
			else
			{
				// De Casteljau's method: each pass blends neighbours at t until points[0] holds
				// the curve point. The fresh copy made each iteration keeps the input unchanged.
				for (i = pointsLength - 1; i > 0; i--)
				{
					for (int k = 0; k < i; k++)
					{
						points[k] = ((1f - t) * points[k]) + (t * points[k + 1]);
					}
				}
				curvedPoints.Add(points[0]);
			}
		}
		return curvedPoints;
	}
}
