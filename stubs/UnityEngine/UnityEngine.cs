// Stand-in simple pour le moteur Unity, qui ne tourne pas hors de l'éditeur : seuls les types et membres
// qu'appellent les scripts, plus la boucle de frames, l'entrée et la liste des scènes que pilote le lecteur (example/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// copie chaque composant (valeurs des champs comprises), comme Unity copie un prefab
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
			// Only the original's own components are copied, not its children, and the copies get
			// Awake and Start at the next frame; Unity copies the whole hierarchy and calls Awake
			// before Instantiate returns.
			var copie = new GameObject (original.name + "(Clone)");
			foreach (var c in original.composants) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copie;
				clone.eveille = clone.demarre = false;
				copie.composants.Add (clone);
			}
			copie.transform.position = position;
			copie.transform.rotation = rotation;
			copie.transform.parent = parent;
			return copie;
		}
	}

	public class GameObject : Object {
		// les objets de la scène chargée
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> composants = new List<Component> ();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			// The Transform is not in the component list, so GetComponent<Transform>() gives null
			// in this stub, unlike Unity, which returns it.
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new () {
			// Awake waits for the next frame or the end of LoadScene, whereas Unity calls it
			// during AddComponent on an active object.
			var c = new T { gameObject = this };
			composants.Add (c);
			return c;
		}

		public T GetComponent<T> () { return composants.OfType<T> ().FirstOrDefault (); }
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool eveille, demarre;
		public Transform transform => gameObject.transform;
		public override string name => gameObject.name;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T[] GetComponentsInChildren<T> () {
			return gameObject.composants.OfType<T> ().Concat (transform.enfants.SelectMany (e => e.GetComponentsInChildren<T> ())).ToArray ();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> enfants = new List<Transform> ();
		Transform parentCourant;
		public int childCount => enfants.Count;

		public Transform parent {
			get { return parentCourant; }
			set { parentCourant?.enfants.Remove (this); parentCourant = value; value?.enfants.Add (this); }
		}
	}

	public class MonoBehaviour : Component {
		class Coroutine { public IEnumerator routine; public double reprise; }
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static double maintenant;

		public void StartCoroutine (IEnumerator routine) { avancer (new Coroutine { routine = routine }); }

		static void avancer (Coroutine c) {
			if (c.routine.MoveNext ()) {
				c.reprise = maintenant + ((c.routine.Current as WaitForSeconds)?.secondes ?? 0);
				coroutines.Add (c);
			}
		}

		public static void print (object message) { Console.WriteLine (message); }

		// une frame du lecteur : Awake et Start des nouveaux composants, Update, rigidbodies, coroutines, boutons relâchés
		public static void frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			var objets = GameObject.scene.ToList ();
			eveiller (objets);
			foreach (var c in objets.SelectMany (o => o.composants).Where (c => !c.demarre).ToList ()) {
				c.demarre = true;
				appeler (c, "Start");
			}
			foreach (var c in objets.Where (o => o.activeSelf).SelectMany (o => o.composants).ToList ())
				appeler (c, "Update");
			foreach (var r in objets.Select (o => o.GetComponent<Rigidbody> ()).Where (r => r != null))
				r.transform.position = r.transform.position + r.velocity * deltaTime;
			maintenant += deltaTime;
			foreach (var c in coroutines.Where (c => c.reprise <= maintenant).ToList ())
				if (coroutines.Remove (c))
					avancer (c);
			Input.buttonsDown.Clear ();
		}

		// Unity trouve aussi les méthodes privées
		static void appeler (Component c, string methode) {
			c.GetType ().GetMethod (methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (c, null);
		}

		internal static void eveiller (List<GameObject> objets) {
			// Inactive objects get Awake here too, and Start in frame; Unity waits until an object
			// is active.
			foreach (var c in objets.SelectMany (o => o.composants).Where (c => !c.eveille).ToList ()) {
				c.eveille = true;
				appeler (c, "Awake");
			}
		}

		internal static void oublierCoroutines () { coroutines.Clear (); }
	}

	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component { }
	public class Sprite : Object { }

	public class Camera : Component {
		public static Camera main => GameObject.scene.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		// la caméra regarde droit vers le bas
		public Ray ScreenPointToRay (Vector3 pos) {
			return new Ray (transform.position + new Vector3 (pos.x, 0, pos.y), new Vector3 (0, -1, 0));
		}
	}

	public static class Physics {
		// chaque Collider est un carré plat de 10 unités de côté, centré sur son objet, comme le Plane de Unity
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			foreach (var c in GameObject.scene.Where (o => o.activeSelf).Select (o => o.GetComponent<Collider> ()).Where (c => c != null)) {
				Vector3 centre = c.transform.position;
				float t = (centre.y - ray.origin.y) / ray.direction.y;
				Vector3 point = ray.origin + ray.direction * t;
				if (t >= 0 && t <= maxDistance && Math.Abs (point.x - centre.x) <= 5 && Math.Abs (point.z - centre.z) <= 5) {
					maxDistance = t;
					hitInfo = new RaycastHit { point = point, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return FormattableString.Invariant ($"({x:0.00}, {y:0.00}, {z:0.00})"); }
	}

	public struct Quaternion { }
	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public struct RaycastHit { public Vector3 point; public Collider collider; }

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color green => new Color (0, 1, 0);
		public static Color white => new Color (1, 1, 1);
		public override string ToString () { return FormattableString.Invariant ($"RGBA({r}, {g}, {b}, {a})"); }
	}

	public class WaitForSeconds {
		internal float secondes;
		public WaitForSeconds (float seconds) { secondes = seconds; }
	}

	public static class Input {
		public static Vector3 mousePosition;
		// les boutons pressés dans cette frame et les axes tenus, posés par le lecteur
		public static HashSet<string> buttonsDown = new HashSet<string> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static bool GetButtonDown (string buttonName) { return buttonsDown.Contains (buttonName); }
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0; }
	}

	public static class Time { public static float deltaTime; }

	public static class Debug {
		public static void LogError (object message) { Console.WriteLine (message); }
	}

	public static class Mathf {
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Application {
		public static event Action quitting;
		public static void Quit () { quitting?.Invoke (); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public float fillAmount; public Color color; }
	public class Slider : Component { public float value; }

	public class Button : MonoBehaviour {
		// tenu par le lecteur
		public bool isPointerDown;
		protected bool IsPressed () { return isPointerDown; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// les scènes que le lecteur enregistre, chacune construite par une action
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static void LoadScene (string sceneName) {
			if (!scenes.TryGetValue (sceneName, out Action construire)) {
				Debug.LogError ("Scène inconnue : " + sceneName);
				return;
			}
			// The scene is built at once, while Unity completes LoadScene only at the next frame.
			GameObject.scene = new List<GameObject> ();
			MonoBehaviour.oublierCoroutines ();
			construire ();
			MonoBehaviour.eveiller (GameObject.scene);
		}
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Component { }
}
