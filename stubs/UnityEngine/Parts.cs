// Stand-in for the Unity engine's components and services, written for this project (not Unity's
// code). Nothing is drawn or heard: sounds, opened addresses and Android calls are printed.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine {
	/// <summary>An orthographic camera; screen points are pixels of a pixelWidth x pixelHeight screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f, aspect = 16f / 9f;
		public int pixelWidth = 1280, pixelHeight = 720;
		public static Camera main => Object.FindObjectOfType<Camera>();
		public Vector3 ViewportToWorldPoint(Vector3 v) =>
			transform.position + new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3((d.x / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth, (d.y / (2f * orthographicSize) + 0.5f) * pixelHeight, d.z);
		}
	}

	/// <summary>The pointer: the host sets the position and the state of button 0 for each frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		public Vector2 offset;
		internal Vector2 Center => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);
	}

	public class Rigidbody2D : Component {
		public void MovePosition(Vector2 position) => transform.position = position;
	}

	public static class Physics2D {
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
		public static Collider2D OverlapPoint(Vector2 point) =>
			Object.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(c => Vector2.Distance(c.Center, point) <= c.radius);

		/// <summary>Sends OnTriggerEnter2D to both objects of each pair of circles that start to overlap.</summary>
		internal static void Simulate() {
			CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					CircleCollider2D a = colliders[i], b = colliders[j];
					if (Vector2.Distance(a.Center, b.Center) > a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			}
			touching = now;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() {
			isPlaying = true;
			Debug.Log($"[sound] {gameObject.name} plays {clip?.name} at volume {volume}");
		}
		public void Stop() => isPlaying = false;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log($"[sound] {clip?.name}");
	}

	public class Animator : Behaviour {
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>Placeholder art: a named blank picture.</summary>
	public class Sprite : Object {
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = "picture", texture = texture };
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public static class Gizmos {
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum SystemLanguage { English, Polish, Unknown }

	public static class Application {
		/// <summary>From the process's locale (LANG).</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("pl") ? SystemLanguage.Polish : lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
		public static void OpenURL(string url) => Debug.Log("[open url] " + url);
	}

	/// <summary>Kept in memory and, when PLAYER_PREFS_FILE names a file, in that file as key=value lines.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE");
		static Dictionary<string, string> Values => values ??= File.Exists(FilePath ?? "")
			? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
		public static void Save() {
			if (FilePath != null) File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
		static void Set(string key, string value) {
			Values[key] = value;
			Save();
		}
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>A real HTTP request (a get, or a form post), through the http_proxy setting; it is
	/// complete when the constructor returns. The texture is a blank picture of the answer's PNG size,
	/// or 8 x 8 when the answer holds no PNG.</summary>
	public class WWW {
		public readonly string text = "", error;
		public readonly Texture2D texture = new Texture2D(8, 8);
		public WWW(string url, WWWForm form = null) {
			try {
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				using HttpResponseMessage response = (form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields))).Result;
				byte[] bytes = response.Content.ReadAsByteArrayAsync().Result;
				text = Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				} else if (bytes.Length > 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG") {
					texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}

	/// <summary>A device stand-in: each call is printed; a call that returns a value gives its own name.</summary>
	public class AndroidJavaObject {
		readonly string name;
		private protected AndroidJavaObject(string name, bool quiet) { this.name = name; }
		public AndroidJavaObject(string className, params object[] args) : this(className, true) { Log("new " + className, args); }
		public void Call(string methodName, params object[] args) => Log(name + "." + methodName, args);
		public T Call<T>(string methodName, params object[] args) => Result<T>(name + "." + methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(name + "." + methodName, args);
		public T GetStatic<T>(string fieldName) => Result<T>(name + "." + fieldName);
		public override string ToString() => name;
		static T Result<T>(string call, params object[] args) {
			Log(call, args);
			return (T)(typeof(T) == typeof(string) ? (object)call : new AndroidJavaObject(call, true));
		}
		static void Log(string call, object[] args) => Debug.Log($"[android] {call}({string.Join(", ", args)})");
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => calls.ToList().ForEach(call => call());
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		public GameObject currentSelectedGameObject;
		void OnEnable() => current = this;

		/// <summary>A pointer click on the named object: it is selected and, when it is an active and
		/// interactable button, its onClick runs. False when no such button took the click.</summary>
		public static bool Click(string name) {
			GameObject target = GameObject.Find(name);
			Button button = target?.GetComponent<Button>();
			if (button == null || !button.interactable) return false;
			current.currentSelectedGameObject = target;
			button.onClick.Invoke();
			return true;
		}
	}
}
