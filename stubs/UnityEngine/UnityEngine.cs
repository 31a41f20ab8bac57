// Stands in for the Unity engine so that the scripts run: the members they call, and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2(float x, float y)
	{
		public float x = x, y = y;
	}

	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Rect(float x, float y, float width, float height)
	{
		public float x = x, y = y, width = width, height = height;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 here, whereas Unity reports the real window size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Random
	{
		static System.Random random = new();

		public static float Range(float min, float max)
		{
			// NextDouble is below 1, so max is never returned here, whereas Unity's float Range
			// can return max.
			return min + (max - min) * (float)random.NextDouble();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Input
	{
		internal static string[] buttonsDown = { };

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}
	}

	public static class GUI
	{
		internal static Vector2? click;

		// True in the frame in which the host's click falls inside position (top left is 0,0).
		public static bool Button(Rect position, string text)
		{
			return click is Vector2 at && at.x >= position.x && at.x < position.x + position.width
				&& at.y >= position.y && at.y < position.y + position.height;
		}
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		internal static int levelToLoad = -1;

		// The level replaces the current one at the end of the frame.
		public static void LoadLevel(int index)
		{
			levelToLoad = index;
		}
	}

	public class GameObject
	{
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool destroyed;
		internal List<Component> components = new();

		public GameObject()
		{
			AddComponent<Transform>();
		}

		public Transform transform => GetComponent<Transform>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity also sends OnEnable or OnDisable and deactivates
			// children.
			activeSelf = value;
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public string tag => gameObject.tag;

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	// A box of size, centred on the object's transform.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		// Copies the original's components, with their field values, into the level at position.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject();
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.components = original.components.Select(component => component.CopyTo(copy)).ToList();
			copy.transform.position = position;
			Engine.objects.Add(copy);
			return copy;
		}

		// The object leaves the level at the end of the frame.
		public static void Destroy(GameObject obj)
		{
			obj.destroyed = true;
		}

		// Message methods are private, so they are found by name.
		internal void Send(string message, params object[] args)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	// The engine's frame loop over the objects of the loaded level; the host sets levelLoader and steps it.
	public static class Engine
	{
		public static Func<int, List<GameObject>> levelLoader;
		public static List<GameObject> objects = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void LoadLevel(int index)
		{
			objects = new List<GameObject>(levelLoader(index));
			Application.loadedLevel = index;
			Application.levelToLoad = -1;
			touching.Clear();
		}

		// One frame of deltaTime seconds, with the host's click and the buttons pressed in it.
		public static void Step(float deltaTime, Vector2? click, params string[] buttons)
		{
			Time.deltaTime = deltaTime;
			GUI.click = click;
			Input.buttonsDown = buttons;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach(MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
			{
				behaviour.Send("Update");
			}
			List<GameObject> active = objects.Where(o => o.activeSelf).ToList();
			foreach(Rigidbody2D body in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
			{
				Vector3 position = body.gameObject.transform.position;
				body.gameObject.transform.position = new Vector3(position.x + body.velocity.x * deltaTime, position.y + body.velocity.y * deltaTime, position.z);
			}
			List<Collider2D> colliders = active.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			HashSet<(Collider2D, Collider2D)> overlapping = new();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 p = a.gameObject.transform.position, q = b.gameObject.transform.position;
					// Any overlap with a body sends OnTriggerEnter2D, since there is no isTrigger
					// here. There is also no OnTriggerStay2D or OnTriggerExit2D.
					if(Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2
						&& (a.gameObject.GetComponent<Rigidbody2D>() != null || b.gameObject.GetComponent<Rigidbody2D>() != null))
					{
						overlapping.Add((a, b));
						if(!touching.Contains((a, b)))
						{
							SendAll(a.gameObject, b);
							SendAll(b.gameObject, a);
						}
					}
				}
			}
			touching = overlapping;
			foreach(MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
			{
				behaviour.Send("OnGUI");
			}
			objects.RemoveAll(o => o.destroyed);
			if(Application.levelToLoad >= 0)
			{
				LoadLevel(Application.levelToLoad);
			}
		}

		static void SendAll(GameObject receiver, Collider2D other)
		{
			foreach(MonoBehaviour behaviour in receiver.components.OfType<MonoBehaviour>())
			{
				behaviour.Send("OnTriggerEnter2D", other);
			}
		}
	}
}
