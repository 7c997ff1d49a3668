// A plain stand-in for the Unity engine, not the engine: the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool m_destroyed;

		public static implicit operator bool(Object o) => o != null && !o.m_destroyed;

		// References inside the copy point into the copy.
		public static GameObject Instantiate(GameObject original, Transform parent, bool worldStays = false)
		{
			Dictionary<Object, Object> map = new();
			GameObject copy = Copy(original, map);
			foreach (Object c in map.Values)
				foreach (FieldInfo f in c.GetType().GetFields())
					if (f.GetValue(c) is Object o && map.ContainsKey(o))
						f.SetValue(c, map[o]);
			copy.transform.SetParent(parent);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { activeSelf = false };
			map[original] = copy;
			foreach (Component c in original.m_comps)
			{
				Component cc = c is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(c.GetType()));
				foreach (FieldInfo f in c.GetType().GetFields())
					f.SetValue(cc, f.GetValue(c));
				map[c] = cc;
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, map).transform.SetParent(copy.transform);
			copy.activeSelf = original.activeSelf;
			return copy;
		}

		public static void Destroy(GameObject obj)
		{
			// Takes effect at once and only on the GameObject, unlike Unity, which destroys at the
			// end of the frame; its behaviours stay in the engine list and, if still active, keep
			// getting Update.
			obj.m_destroyed = true;
			obj.transform.SetParent(null);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> m_comps = new();

		public GameObject(string name)
		{
			this.name = name;
			Add(transform = new Transform());
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Apart from Update, only Awake is ever sent, never OnEnable, OnDisable or Start as
			// Unity sends them.
			activeSelf = value;
			Wake();
		}

		public T GetComponent<T>() where T : class => m_comps.Find(c => c is T) as T;
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			m_comps.Add(c);
			if (c is MonoBehaviour mb)
				Engine.s_behaviours.Add(mb);
			Wake();
			return c;
		}

		internal void Wake()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in m_comps.ToArray())
				if (c is MonoBehaviour mb && !mb.m_awoken)
				{
					mb.m_awoken = true;
					mb.Call("Awake");
				}
			foreach (Transform child in transform)
				child.gameObject.Wake();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : class
		{
			// Includes inactive objects, unlike Unity's default, which skips them.
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				found = found ?? child.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localScale = Vector3.one, localPosition;
		public Quaternion localRotation;
		internal Transform m_parent;
		List<Transform> m_children = new();

		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		public void SetParent(Transform parent)
		{
			m_parent?.m_children.Remove(this);
			m_parent = parent;
			parent?.m_children.Add(this);
			gameObject.Wake();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_awoken;

		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float rate) => Engine.s_invokes.Add((this, method, Time.time + time, rate));
		public void CancelInvoke(string method) => Engine.s_invokes.RemoveAll(i => i.target == this && i.method == method);
		internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	// Step runs a frame: due Invoke calls, then Update.
	public static class Engine
	{
		internal static List<MonoBehaviour> s_behaviours = new();
		internal static List<(MonoBehaviour target, string method, float due, float rate)> s_invokes = new();

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var i in s_invokes.ToArray())
				if (i.due <= Time.time && s_invokes.Remove(i))
				{
					if (i.rate > 0)
						s_invokes.Add((i.target, i.method, i.due + i.rate, i.rate));
					i.target.Call(i.method);
				}
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.gameObject.activeInHierarchy)
					mb.Call("Update");
		}
	}

	public static class Time { public static float time, deltaTime; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one = new Vector3(1, 1, 1), back = new Vector3(0, 0, -1), down = new Vector3(0, -1, 0), left = new Vector3(-1, 0, 0);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	// Keeps the rotation as Euler angles in radians.
	public struct Quaternion
	{
		public Vector3 euler;
		public static Quaternion EulerAngles(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
	}

	public struct Color
	{
		public float r, g, b;
		public static Color gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f };
	}

	public static class Mathf { public const float PI = (float)Math.PI; }

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values = DataFile.Read("playerprefs.txt");

		public static bool HasKey(string key) => s_values.ContainsKey(key);
		public static string GetString(string key, string def) => HasKey(key) ? s_values[key] : def;
		/// <summary>
		/// A stored non-number makes this throw, where Unity returns def for a key of another type.
		/// </summary>
		public static int GetInt(string key, int def) => int.Parse(GetString(key, def.ToString()));
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		/// <summary>
		/// Writes the file on every change, unlike Unity, which writes on Save or on quit.
		/// </summary>
		public static void SetString(string key, string value) { s_values[key] = value; Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
		public static void Save() => System.IO.File.WriteAllLines("playerprefs.txt", s_values.Select(p => p.Key + "=" + p.Value));
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }

	public class Button : Component
	{
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action m_calls;
			public void AddListener(Action call) => m_calls += call;
			public void Invoke() => m_calls?.Invoke();
		}
	}
}

namespace UnityEngine.SceneManagement { }
