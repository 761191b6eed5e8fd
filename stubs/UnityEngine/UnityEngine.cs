// A plain stand-in for the Unity engine: only the members that the scripts and the example call.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using static System.Math;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Sqrt(x * x + y * y + z * z);
		public void Normalize() { this = this * (1 / magnitude); }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	// Only the turn about z, the one a 2D game makes, in degrees from 0 to 360.
	public struct Quaternion {
		float z;
		public Vector3 eulerAngles => new Vector3(0, 0, z);
		/// <summary>
		/// The x and y turns are dropped here, unlike Unity, which keeps the rotation about all
		/// three axes.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = (z % 360 + 360) % 360 };
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float d = (to.z - from.z + 540) % 360 - 180;
			return Abs(d) <= maxDegreesDelta ? to : Euler(0, 0, from.z + Sign(d) * maxDegreesDelta);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
		public static float PingPong(float t, float length) => length - Abs((t % (2 * length) + 2 * length) % (2 * length) - length);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color Lerp(Color a, Color b, float t) {
			t = Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public struct Touch {
		public Vector3 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseDown;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		// A touch is also the left button, as in the engine by default.
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || touchCount > 0);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	// Kept as key=value lines in a file in the working directory.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> Read() => !File.Exists(path) ? new()
			: File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class GameObject {
		public string name;
		List<Component> components = new();
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}
		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// Unlike Unity, adding a component here calls no Awake or OnEnable on it.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string methodName) {
			foreach (var c in components.ToArray())
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
		public static T[] FindObjectsOfType<T>() =>
			SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components.Prepend<object>(o)).OfType<T>().ToArray();
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Only the name, position and rotation carry over, whereas Unity also clones the
		/// original's components and children.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	// Orthographic, looking along +z; orthographicSize is half the screen's height.
	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// The screen size is fixed here, whereas Unity's camera reports the size of the real
		/// screen or render target.
		/// </summary>
		public int pixelWidth = 600, pixelHeight = 1000;
		public static Camera main => GameObject.FindObjectsOfType<Camera>().FirstOrDefault();
		public Ray ScreenPointToRay(Vector3 pos) {
			var offset = (pos - new Vector3(pixelWidth / 2f, pixelHeight / 2f, pos.z)) * (2 * orthographicSize / pixelHeight);
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}
	}

	public static class Physics {
		// The nearest box on the ray; a ray along a face, 0 / 0, counts as on it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (var box in GameObject.FindObjectsOfType<BoxCollider>()) {
				Vector3 lo = box.transform.position - box.size * 0.5f - ray.origin, hi = lo + box.size;
				float near = 0, far = nearest;
				for (int i = 0; i < 3; i++) {
					float a = lo[i] / ray.direction[i], b = hi[i] / ray.direction[i];
					if (Min(a, b) > near) near = Min(a, b);
					if (Max(a, b) < far) far = Max(a, b);
				}
				if (near <= far) hitInfo.point = ray.origin + ray.direction * (nearest = near);
			}
			return nearest < float.MaxValue;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = Color.white;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		internal static List<GameObject> objects = new();
		static Scene active;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName) {
			// The object list empties at once, whereas Unity finishes loading a scene only at the
			// next frame.
			objects.Clear();
			active.name = sceneName;
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
	}
}
