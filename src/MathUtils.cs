using UnityEngine;

public static class MathUtils {

	/// <summary>
	/// The vector of length force pointing at angleDegrees (0 is +x, counter-clockwise).
	/// </summary>
	public static Vector2 getForceFromAngle (float angleDegrees, float force) {
		float radians = angleDegrees * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians)) * force;
	}
}
