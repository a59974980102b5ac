// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls,
// plus the host side (class Host) that the example needs to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null check here; Unity's operator also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Awake is not sent here but by the next Host.Frame; Unity sends it during AddComponent on
		/// an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A method that no component has is skipped silently here, where Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToList())
			{
				Host.Call(component, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class AudioListener : Behaviour
	{
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Yielded values are ignored here: each coroutine steps once per Host.Frame, so any wait
		/// lasts one frame, unlike in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.coroutines.Add(routine);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.1 seconds, whereas Unity measures each frame.
		/// </summary>
		public static readonly float deltaTime = 0.1f;
	}

	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					foreach (var line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
					{
						int split = line.IndexOf('=');
						if (split > 0)
						{
							_values[line.Substring(0, split)] = line.Substring(split + 1);
						}
					}
				}
				return _values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return HasKey(key) ? GetInt(key) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		/// <summary>
		/// Every set rewrites the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		private static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
		}
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Host.Scenes.ContainsKey(name))
			{
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded");
			}
			Host.LoadingScene = name;
			return Host.Loading = new AsyncOperation();
		}

		public static void Quit()
		{
			Host.Quitting = true;
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Host.held.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Host.released.Contains(key);
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}
	}

	/// <summary>
	/// Host side, not the engine's API: the scenes by name, the frame loop and the keyboard.
	/// </summary>
	public static class Host
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string Scene { get; private set; }
		public static bool Quitting { get; internal set; }
		public static AsyncOperation Loading { get; internal set; }
		internal static string LoadingScene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static readonly HashSet<GameObject> awoken = new HashSet<GameObject>();
		private static readonly HashSet<GameObject> started = new HashSet<GameObject>();

		/// <summary>
		/// Drops the current scene's objects and coroutines and builds the named scene.
		/// </summary>
		public static void LoadScene(string name)
		{
			objects.Clear();
			coroutines.Clear();
			awoken.Clear();
			started.Clear();
			Loading = null;
			Scene = name;
			Scenes[name]();
		}

		/// <summary>
		/// One frame: Awake and Start once for each newly active object, Update on each enabled
		/// MonoBehaviour, then a step of the scene load and of each coroutine.
		/// </summary>
		public static void Frame()
		{
			var live = objects.Where(IsLive).ToList();
			foreach (var gameObject in live.Where(awoken.Add).ToList())
			{
				Try(() => gameObject.SendMessage("Awake"));
			}
			foreach (var gameObject in live.Where(started.Add).ToList())
			{
				Try(() => gameObject.SendMessage("Start"));
			}
			foreach (var behaviour in live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
			{
				if (behaviour.enabled)
				{
					Try(() => Call(behaviour, "Update"));
				}
			}
			if (Loading != null)
			{
				Loading.progress += 0.25f;
				if (Loading.progress >= 1f)
				{
					Loading.isDone = true;
					LoadScene(LoadingScene);
				}
			}
			foreach (var routine in coroutines.ToList())
			{
				if (!routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
			released.Clear();
		}

		public static void Key(KeyCode key, bool down)
		{
			if (down)
			{
				held.Add(key);
			}
			else if (held.Remove(key))
			{
				released.Add(key);
			}
		}

		internal static void Call(Component component, string methodName)
		{
			var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		private static bool IsLive(GameObject gameObject)
		{
			for (var t = gameObject.transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeSelf)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Runs a script's code; an exception is printed in one line and the host goes on, as the engine does.
		/// </summary>
		public static void Try(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
