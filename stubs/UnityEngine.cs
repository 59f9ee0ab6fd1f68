// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts call, and Engine, a plain frame loop that the start program and the
// tests drive in the engine's place. No rendering, physics, input or UI events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			Engine.objects.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.SelectMany(G => G.components).FirstOrDefault(C => type.IsInstanceOfType(C));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T C = new T();
			C.gameObject = this;
			components.Add(C);
			Engine.Send(C, "Awake");
			return C;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// In hierarchy order, the object's own components first.
		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(C => C.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}
	}

	public class Collider : Component
	{
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds W = routine.Current as WaitForSeconds;
				Engine.Later(W == null ? 0f : W.seconds, () => StartCoroutine(routine));
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(time, () => Engine.Send(this, methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's part: the scene's objects, its clock and its frames.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static List<Tuple<float, int, Action>> timers = new List<Tuple<float, int, Action>>();
		static float time;
		static int frame;

		// Runs on the first frame after this one once the delay (scaled time) has passed.
		internal static void Later(float delay, Action action)
		{
			timers.Add(Tuple.Create(time + delay, frame, action));
		}

		// Delivers a message to a method of any access, as the engine does, when the script has one.
		internal static void Send(object target, string method)
		{
			MethodInfo M = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (M != null)
			{
				M.Invoke(target, null);
			}
		}

		/// <summary>
		/// Runs one frame after the given seconds: Start for the scripts not yet started, Update, then
		/// the coroutines and Invokes that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			time += seconds * Time.timeScale;
			MonoBehaviour[] scripts = objects.SelectMany(G => G.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour M in scripts.Where(M => !M.started))
			{
				M.started = true;
				Send(M, "Start");
			}
			foreach (MonoBehaviour M in scripts)
			{
				Send(M, "Update");
			}
			foreach (var T in timers.Where(T => T.Item1 <= time && T.Item2 < frame).ToArray())
			{
				timers.Remove(T);
				T.Item3();
			}
		}

		/// <summary>
		/// A fresh install: no objects, timers or saved prefs, nothing loaded.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			timers.Clear();
			PlayerPrefs.DeleteAll();
			SceneManagement.SceneManager.loadedScene = null;
			time = 0f;
			frame = 0;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		public static string identifier = "com.example.shooter";

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static string loadedScene;

		public static void LoadScene(string sceneName)
		{
			Debug.Log("SceneManager.LoadScene " + sceneName);
			loadedScene = sceneName;
		}
	}
}
