// A plain stand-in for the Unity engine, which can't be had or run here: only the members that
// the scripts call, plus Time.Advance, by which the host plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference is false here; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();

		public Transform transform;

		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, adding a component here runs neither Awake nor Start, so callers run
			// Start themselves.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
		}

		public GUITexture guiTexture
		{
			get { return gameObject.components.OfType<GUITexture>().FirstOrDefault(); }
		}
	}

	public class MonoBehaviour : Component
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Time.calls.Add(new Time.Call(this, methodName, repeatRate) { at = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Time.calls.RemoveAll(c => c.behaviour == this && c.method == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		/// <summary>
		/// A field here, so eulerAngles.y can be assigned in place; in Unity eulerAngles is a
		/// property and that assignment does not compile.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 localScale;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = MathF.Atan2(d.x, d.z) * 180 / MathF.PI;
			float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI;
			eulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward = new Vector3(0, 0, 1);

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		Vector3 euler;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { euler = new Vector3(x, y, z) };
		}

		// Turns v about z, then x, then y, by the angles in degrees.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			(v.y, v.x) = Turn(v.y, v.x, q.euler.z);
			(v.z, v.y) = Turn(v.z, v.y, q.euler.x);
			(v.x, v.z) = Turn(v.x, v.z, q.euler.y);
			return v;
		}

		static (float, float) Turn(float a, float b, float degrees)
		{
			float r = degrees * MathF.PI / 180;
			return (a * MathF.Cos(r) + b * MathF.Sin(r), b * MathF.Cos(r) - a * MathF.Sin(r));
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		// Goes the shorter way round.
		public static float LerpAngle(float a, float b, float t)
		{
			return Lerp(a, a + 180 - ((a - b) % 360 + 540) % 360, t);
		}
	}

	public static class Time
	{
		internal record Call(MonoBehaviour behaviour, string method, float rate)
		{
			public float at;
		}

		internal static List<Call> calls = new();

		/// <summary>
		/// fixedDeltaTime starts at 0 here, unlike Unity's 0.02.
		/// </summary>
		public static float time, deltaTime, fixedDeltaTime;

		// The host's call: moves the clock on and runs, in time order, each InvokeRepeating call
		// that falls due, again every repeatRate until it is cancelled.
		public static void Advance(float seconds)
		{
			float end = time + seconds;
			deltaTime = seconds;
			for (Call next; (next = calls.Where(c => c.at <= end).OrderBy(c => c.at).FirstOrDefault()) != null;)
			{
				time = next.at;
				next.at += next.rate;
				// GetMethod finds only public methods, while Unity's InvokeRepeating also calls
				// private ones.
				next.behaviour.GetType().GetMethod(next.method).Invoke(next.behaviour, null);
			}
			time = end;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The loaded level replaces the scene, and its objects' scheduled calls with it.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			Time.calls.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new();

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key);
		}
	}
}
