/*
 * Interpolates floats, Vector2 and Vector3 values from a start to an end over a duration, using a
 * chosen easing curve. Each change helper computes the per-component delta (to minus from) and
 * dispatches on EaseType to Linear, EaseInQuad or EaseOutQuad. Those take elapsed time t, start b,
 * change c and duration d. Nothing clamps t, so values outside 0..d extrapolate past the
 * endpoints, and d of 0 divides by zero.
 */
using UnityEngine;
using UnityEngine.UI;

public enum EaseType {Linear, EaseInQuad, EaseOutQuad};



public static class Easing {

	public static float changeValue(float from, float to, float t , float d, EaseType type) {
		var c = to-from;
		
		if (type==EaseType.Linear) {
			return Linear(t, from, c, d);
		} else if (type==EaseType.EaseInQuad) {
			return EaseInQuad(t, from, c, d);
		} else if (type==EaseType.EaseOutQuad) {
			return EaseOutQuad(t, from, c, d);
		}

		return 0;

	}

	public static Vector2 changeVector2(Vector2 from, Vector2 to, float t , float d, EaseType type) {
		var cx = to.x-from.x;
		var cy = to.y-from.y;
		float r1 = 0;
		float r2 = 0;
		if (type==EaseType.Linear) {
			r1 = Linear(t, from.x, cx, d);
			r2 = Linear(t, from.y, cy, d);
		} else if (type==EaseType.EaseInQuad) {
			r1 = EaseInQuad(t, from.x, cx, d);
			r2 = EaseInQuad(t, from.y, cy, d);
		} else if (type==EaseType.EaseOutQuad) {
			r1 = EaseOutQuad(t, from.x, cx, d);
			r2 = EaseOutQuad(t, from.y, cy, d);
		}

		return new Vector2(r1, r2);
	}

	public static Vector3 changeVector3(Vector3 from, Vector3 to, float t , float d, EaseType type) {
		var cx = to.x-from.x;
		var cy = to.y-from.y;
		var cz = to.z-from.z;
		float r1 = 0;
		float r2 = 0;
		float r3 = 0;
		if (type==EaseType.Linear) {
			r1 = Linear(t, from.x, cx, d);
			r2 = Linear(t, from.y, cy, d);
			r3 = Linear(t, from.z, cz, d);
		} else if (type==EaseType.EaseInQuad) {
			r1 = EaseInQuad(t, from.x, cx, d);
			r2 = EaseInQuad(t, from.y, cy, d);
			r3 = EaseInQuad(t, from.z, cz, d);
		} else if (type==EaseType.EaseOutQuad) {
			r1 = EaseOutQuad(t, from.x, cx, d);
			r2 = EaseOutQuad(t, from.y, cy, d);
			r3 = EaseOutQuad(t, from.z, cz, d);
		}

		return new Vector3(r1, r2, r3);
	}

	// Simple linear tweening - no easing
	public static float Linear(float t, float b, float c, float d ) {
		return c * t / d + b;
	}
	
	// quadratic easing in - accelerating from zero velocity
	public static float EaseInQuad (float t, float b, float c, float d) {
		// t/=d turns time into a 0..1 fraction before squaring. For example, t=1, d=2, b=0 and
		// c=10 give 10*0.5*0.5 = 2.5, behind linear's 5.
		return c*(t/=d)*t + b;
	}
	
	// quadratic easing out - decelerating to zero velocity
	public static float EaseOutQuad (float t, float b, float c, float d) {
		// With u = t/d this equals c*(2u - u²) + b. For example, u=0.5 and c=10 give 7.5, ahead of
		// linear's 5.
		return -c *(t/=d)*(t-2) + b;
	}
}
