using UnityEngine;

// Degrees around Y; smooth: eases in and out instead of a steady turn.
public class FxRotateY : Fx
{
	public FxRotateY(float from, float to, float duration, bool smooth)
		: base(from, to, duration, (t, deg) => t.localRotation = Quaternion.EulerAngles(0, deg * Mathf.PI / 180, 0), smooth) { }
}
