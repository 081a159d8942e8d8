// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and values that the
// game's scripts call. Nothing is drawn and there is no physics: Rigidbody2D.MovePosition moves its
// object at once, and collisions are delivered by the host. The player loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// The object stays until the frame ends, but GameObject.Find no longer finds it.
		public static void Destroy(GameObject pObject)
		{
			pObject.destroyed = true;
			foreach (Transform child in pObject.transform.children)
				Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Component pComponent)
		{
			pComponent.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : class
		{
			return GameObject.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string pName)
		{
			name = pName;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string pName)
		{
			return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == pName);
		}

		// Awake runs at once on an active object, else when the object is first activated; while a
		// scene is being built, it runs once the whole scene stands.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (!Engine.loading && activeInHierarchy)
				Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SetActive(bool pActive)
		{
			activeSelf = pActive;
			if (!Engine.loading)
				Wake();
		}

		internal void Wake()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToList())
				Engine.Awaken(component);
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Wake();
		}

		public void SendMessage(string pMethod, object pValue)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(behaviour, pMethod, pValue);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator pRoutine)
		{
			Engine.StartCoroutine(this, pRoutine);
		}

		public void Invoke(string pMethod, float pTime)
		{
			StartCoroutine(Invoked(pMethod, pTime));
		}

		IEnumerator Invoked(string pMethod, float pTime)
		{
			yield return new WaitForSeconds(pTime);
			Engine.Send(this, pMethod);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A child's position never moves with its parent here, unlike Unity, where children follow
		/// their parent's moves.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public bool simulated = true;

		public void MovePosition(Vector3 pPosition)
		{
			if (simulated)
				transform.position = pPosition;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public struct ContactPoint2D
	{
		public Collider2D collider;
	}

	public class Collision2D
	{
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;

		public Collision2D(GameObject pOther, Vector2 pRelativeVelocity)
		{
			contacts = new[] { new ContactPoint2D { collider = pOther.GetComponent<Collider2D>() } };
			relativeVelocity = pRelativeVelocity;
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public int playCount;

		public void Play()
		{
			// This counts the call and plays nothing; Unity's AudioSource has no such counter.
			playCount++;
		}
	}

	// Reads the url at once: a file:// url from disk, any other over HTTP; the text stays empty when
	// it can't be read.
	public class WWW : IDisposable
	{
		public string text = "";

		public WWW(string pUrl)
		{
			try
			{
				// This blocks until the text is read, unlike Unity's WWW, which downloads in the
				// background and is waited on through isDone or a yield.
				Uri uri = new Uri(pUrl);
				text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient().GetStringAsync(uri).Result;
			}
			catch (Exception e)
			{
				Debug.Log("WWW " + pUrl + ": " + e.Message);
			}
		}

		// The download is read whole in the constructor: nothing is left to release.
		public void Dispose()
		{
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float pSeconds)
		{
			seconds = pSeconds;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static Vector3 Lerp(Vector3 pFrom, Vector3 pTo, float pT)
		{
			return pFrom + (pTo - pFrom) * Math.Clamp(pT, 0, 1);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float pX, float pY, float pWidth, float pHeight)
		{
			x = pX;
			y = pY;
			width = pWidth;
			height = pHeight;
		}
	}

	public static class Mathf
	{
		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int pMin, int pMax)
		{
			return random.Next(pMin, pMax);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode pKey)
		{
			return Engine.key == pKey;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;
		public static RuntimePlatform platform;
		public static int targetFrameRate = -1;

		public static void LoadLevel(string pName)
		{
			Engine.Load(pName);
		}

		public static void LoadLevel(int pIndex)
		{
			Engine.Load(Engine.sceneNames[pIndex]);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Nothing is written to disk, unlike Unity, whose PlayerPrefs last between runs.
		/// </summary>
		internal static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string pKey, string pDefault)
		{
			return values.TryGetValue(pKey, out string value) ? value : pDefault;
		}

		public static void SetString(string pKey, string pValue)
		{
			values[pKey] = pValue;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object pMessage)
		{
			Console.WriteLine(pMessage);
		}
	}

	// An OnGUI button is pressed when the host clicked its label for this frame.
	public static class GUI
	{
		public static bool Button(Rect pRect, string pLabel)
		{
			if (Engine.click != pLabel)
				return false;
			Engine.click = null;
			return true;
		}
	}

	// Records the lines drawn instead of drawing them.
	public static class Gizmos
	{
		public static Color color;
		public static List<Vector3[]> lines = new List<Vector3[]>();

		public static void DrawLine(Vector3 pFrom, Vector3 pTo)
		{
			lines.Add(new[] { pFrom, pTo });
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string pTooltip) { }
	}

	public class SerializeField : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string pMenu) { }
	}
}
