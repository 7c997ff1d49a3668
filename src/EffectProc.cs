/*
 * Plays queued tweens one at a time on this object's transform. Each Update advances only the
 * first Fx, which applies an eased or linear value between its two ends, and drops it once it
 * reports done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectProc : MonoBehaviour
{
	List<Fx> m_effects = new();

	public void AddEffect(Fx fx) { m_effects.Add(fx); }
	public bool HasEffects() { return m_effects.Count > 0; }

	void Update()
	{
		if (HasEffects() && m_effects[0].Run(transform, Time.deltaTime))
			m_effects.RemoveAt(0);
	}
}

// Calls apply with a value going from "from" to "to" in "duration" seconds; Run is true when done.
public class Fx
{
	float m_from, m_to, m_duration, m_time;
	Action<Transform, float> m_apply;
	bool m_smooth;

	public Fx(float from, float to, float duration, Action<Transform, float> apply, bool smooth = false)
	{
		m_from = from;
		m_to = to;
		m_duration = duration;
		m_apply = apply;
		m_smooth = smooth;
	}

	public bool Run(Transform t, float deltaTime)
	{
		m_time += deltaTime;
		float done = Math.Min(1f, m_time / m_duration);
		// Smoothstep easing: at done 0.25, k is 0.0625 * 2.5 = 0.15625 instead of 0.25.
		float k = m_smooth ? done * done * (3 - 2 * done) : done;
		m_apply(t, m_from + (m_to - m_from) * k);
		return done == 1f;
	}
}
