/*
 * Tweens a uniform local scale between two sizes at a steady rate.
 */
using UnityEngine;

public class FxScale : Fx
{
	public FxScale(float from, float to, float duration) : base(from, to, duration, (t, s) => t.localScale = Vector3.one * s) { }
}
