/*
 * Runs each action once after its delay, from a host object made on first use; each Update removes
 * and then calls every due action, in the order added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerCall : MonoBehaviour
{
	static TimerCall s_instance;
	List<Tuple<float, Action>> m_calls = new();

	public static void RunLater(Action action, float seconds)
	{
		if (!s_instance)
			s_instance = new GameObject("TimerCall").AddComponent<TimerCall>();
		s_instance.m_calls.Add(Tuple.Create(Time.time + seconds, action));
	}

	void Update()
	{
		foreach (var call in m_calls.FindAll(c => c.Item1 <= Time.time))
		{
			m_calls.Remove(call);
			call.Item2();
		}
	}
}
