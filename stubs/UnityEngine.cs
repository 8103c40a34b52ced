// Stand-in for the Unity engine, which is not rebuilt here: only the UnityEngine and
// UnityScript.Lang members that the game's scripts, the example and the tests call, doing the plain
// work: one scene list, components, prefs in memory, console output for the screen and speakers.
// The host's inputs (Input.keyDownThisFrame, Time.deltaTime) are set by whoever runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal Object copy()
		{
			return (Object) MemberwiseClone();
		}

		internal static GameObject gameObjectOf(Object target)
		{
			return target is Component ? ((Component) target).gameObject : (GameObject) target;
		}

		/// <summary>
		/// Copies the GameObject of original, components and children, into the scene at the given
		/// place, and returns the copy's part of original's type.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = GameObject.copyOf(gameObjectOf(original));
			clone.transform.position = position;
			clone.transform.rotation = rotation;

			if (original is GameObject) return clone;
			return clone.GetComponent(original.GetType());
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();

			foreach (GameObject obj in GameObject.scene)
			{
				if (type == typeof(GameObject)) found.Add(obj);
				else found.AddRange(obj.components.FindAll(type.IsInstanceOfType));
			}
			return found.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			gameObjectOf(target).keptOnLoad = true;
		}

		/// <summary>
		/// Takes the target's GameObject out of the scene.
		/// </summary>
		public static void Destroy(Object target)
		{
			// When given a component, Unity removes only that component, and only after the frame
			// ends; this stub takes the whole GameObject out of the scene at once.
			GameObject.scene.Remove(gameObjectOf(target));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();

		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad = false;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Rigidbody rigidbody { get { return (Rigidbody) GetComponent(typeof(Rigidbody)); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return components.Find(component => component.GetType().Name == type);
		}

		/// <summary>
		/// This object's components of the type, then its children's, depth first.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = components.FindAll(type.IsInstanceOfType);

			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			return scene.Find(obj => obj.tag == tag);
		}

		internal static GameObject copyOf(GameObject original)
		{
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.components.Clear();

			foreach (Component component in original.components)
			{
				// MemberwiseClone makes a shallow copy, so a copied component's fields still point
				// at the original's objects; Unity's Instantiate points references inside the
				// copied hierarchy at the copies.
				Component part = (Component) component.copy();
				part.gameObject = clone;
				clone.components.Add(part);
			}
			clone.transform = (Transform) clone.GetComponent(typeof(Transform));
			clone.transform.children = new List<Transform>();

			foreach (Transform child in original.transform.children) copyOf(child.gameObject).transform.parent = clone.transform;
			return clone;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			// In this stub, setting parent only adds to the new parent's children and never
			// removes from an old one's, and there is no getter; Unity moves the transform and
			// lets its parent be read.
			set { value.children.Add(this); }
		}
	}

	public class Rigidbody : Component
	{
		private bool sleeping = false;
		public bool isKinematic = false;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void Sleep()
		{
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Camera : Component
	{
	}

	public class Light : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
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
	}

	public struct Quaternion
	{
		/// <summary>
		/// Quaternion here has no components, so identity is an empty value, unlike Unity's, which
		/// has w of 1.
		/// </summary>
		public static Quaternion identity = new Quaternion();
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime = 0;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		public static KeyCode keyDownThisFrame = KeyCode.None;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDownThisFrame;
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";

		public static void OpenURL(string url)
		{
			Console.WriteLine("[open url] " + url);
		}

		/// <summary>
		/// Empties the scene but for the objects given to DontDestroyOnLoad; the caller builds the
		/// new scene.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("[load level] " + name);
			GameObject.scene.RemoveAll(obj => !obj.keptOnLoad);
		}
	}

	public static class Screen
	{
		public static bool fullScreen = true;
		public static bool showCursor = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this dictionary for the run, unlike Unity, which keeps them on disk.
		/// </summary>
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();

		private static T get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) ? (T) value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue)
		{
			return get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public void Push(object value)
		{
			Add(value);
		}
	}
}
