// Stand-in for the Unity engine: a plain stand-in with no rendering and no frame loop. GameObjects,
// components and the scene are plain objects; the start (example/) lays out the scene and runs Awake
// and Start. Sign-in to the platform's social service, the device and the web are stood in for too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static List<GameObject> all = new List<GameObject>();

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object FindObjectOfType(Type type)
		{
			return all.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static Object Instantiate(Object original)
		{
			var copies = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (Component component in copies.Values.OfType<Component>())
				for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(Members | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is object value && copies.TryGetValue(value, out object mapped))
							field.SetValue(component, mapped);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> copies)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components)
			{
				var clone = (Component)component.MemberwiseClone();
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copies).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) { }
		}
	}

	public class ScriptableObject : Object { }

	public class Transform : Component
	{
		public Transform parent;
		public List<Transform> children = new List<Transform>();

		/// <summary>
		/// worldPositionStays is ignored here, and a null parent throws, while Unity moves the
		/// object to the scene root.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}
	}

	public class RectTransform : Transform { }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		bool active = true;

		public GameObject() : this("GameObject") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Every GameObject gets a RectTransform, and it is not in components, so
			// GetComponent<Transform>() gives null here, while Unity returns the transform.
			transform = new RectTransform { gameObject = this, name = name };
			all.Add(this);
			foreach (Type type in types)
				AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			// No Awake, OnEnable or Start is called here, unlike Unity, which calls Awake when
			// adding to an active object.
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public void SetActive(bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// As Unity calls a message by name: public or not, parents first.
		public void BroadcastMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
				component.GetType().GetMethod(methodName, Members, Type.EmptyTypes)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName);
		}
	}

	// Stands in for a scene file: each serialized GameObject or Component field left null gets a child
	// carrying it, filled the same way. Arrays, prefabs and assets are left to the caller.
	public static class Scene
	{
		public static void Fill(GameObject root) { Fill(root, new List<Type>()); }

		static void Fill(GameObject gameObject, List<Type> above)
		{
			Transform[] existing = gameObject.transform.children.ToArray();
			foreach (Component component in gameObject.components.ToArray())
			{
				above.Add(component.GetType());
				foreach (FieldInfo field in component.GetType().GetFields(Object.Members))
				{
					Type type = field.FieldType;
					bool wanted = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
					if (!wanted || field.GetValue(component) != null || above.Contains(type) || !field.IsPublic && !field.IsDefined(typeof(SerializeField)))
						continue;
					bool isTransform = typeof(Transform).IsAssignableFrom(type);
					var child = new GameObject(field.Name, type == typeof(GameObject) || isTransform ? Type.EmptyTypes : new[] { type });
					child.transform.SetParent(gameObject.transform);
					field.SetValue(component, type == typeof(GameObject) ? child : isTransform ? child.transform : child.components[0]);
					Fill(child, above);
				}
				above.RemoveAt(above.Count - 1);
			}
			foreach (Transform child in existing)
				Fill(child.gameObject, above);
		}
	}

	public class SerializeField : Attribute { }

	public class Camera
	{
		public static Camera main = new Camera();
		public float aspect = 16f / 9f;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public string text; }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound " + clip.name); }
	}

	public static class Resources
	{
		// A text asset is read from Resources/ beside the assembly; other assets are blank placeholders.
		public static T Load<T>(string path) where T : Object, new()
		{
			var asset = new T { name = path };
			if (asset is TextAsset text)
				text.text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"));
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		static Stopwatch clock = Stopwatch.StartNew();
		public static float timeScale = 1;
		/// <summary>
		/// Real time since the class was first used, with timeScale ignored; Unity's Time.time is
		/// scaled game time.
		/// </summary>
		public static float time { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.survival";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "survival");
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, unlike Unity's PlayerPrefs, which are kept
		/// between runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.GetValueOrDefault(key); }
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The delay is ignored, unlike Unity, where yielding this pauses the coroutine.
		/// </summary>
		public WaitForSeconds(float seconds) { }
	}

	// The platform's sign-in and leaderboards: signing in always succeeds; reports are printed.
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Score " + score + " -> " + board);
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Debug.Log("Achievement " + achievement + " " + progress + "%");
			callback?.Invoke(true);
		}
	}

	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	public class WWWForm
	{
		internal MultipartFormDataContent content = new MultipartFormDataContent();
		public void AddBinaryData(string field, byte[] data, string fileName) { content.Add(new ByteArrayContent(data), field, fileName); }
	}

	// Posts for real, but to WWW.host on this machine: the address keeps only its path.
	public class WWW : IDisposable
	{
		public static string host = "http://127.0.0.1:8080";
		public string error;

		public WWW(string url, WWWForm form)
		{
			try
			{
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
				client.PostAsync(host + new Uri(url).PathAndQuery, form.content).Result.EnsureSuccessStatusCode();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		// The post is over once the constructor returns, so nothing is left to release.
		public void Dispose() { }
	}

	// The Android device: calls are printed, not made.
	public class AndroidJavaObject
	{
		string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public override string ToString() { return className; }
		public void Call(string method, params object[] args) { Debug.Log(className + "." + method + "(" + string.Join(", ", args) + ")"); }

		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			// Returns this object cast to T, which fails for most T, while Unity returns the Java
			// method's result.
			return (T)(object)this;
		}

		public T GetStatic<T>(string field) { return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Image : Graphic { public Sprite sprite; }
	public class Text : Graphic { public string text; }
	public class Button : Behaviour { public bool interactable = true; }
	public class CanvasScaler : Behaviour { public Vector2 referenceResolution; }
}
