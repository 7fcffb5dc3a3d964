using UnityEngine;

public class Curver : MonoBehaviour {

	/// <summary>
	/// A Catmull-Rom curve through every point, from the first to the last, with
	/// smoothness × 4 vertices to each span between two points.
	/// </summary>
	public static Vector3[] MakeSmoothCurve(Vector3[] points, float smoothness){
		int steps = Mathf.Max(1, Mathf.RoundToInt(smoothness * 4f));
		Vector3[] curve = new Vector3[(points.Length - 1) * steps + 1];

		for (int i = 0; i < points.Length - 1; i++) {
			Vector3 p0 = points[Mathf.Max(i - 1, 0)];
			Vector3 p1 = points[i];
			Vector3 p2 = points[i + 1];
			Vector3 p3 = points[Mathf.Min(i + 2, points.Length - 1)];
			for (int s = 0; s < steps; s++) {
				float t = s / (float)steps;
				curve[i * steps + s] = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t * t + (3f * p1 - p0 - 3f * p2 + p3) * t * t * t);
			}
		}
		curve[curve.Length - 1] = points[points.Length - 1];
		return curve;
	}
}
