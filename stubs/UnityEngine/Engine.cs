// Stand-in for the Unity engine: the fixed-step loop, coroutines, scene loading, time and input.
// Engine is the side of it that the host (the example) drives: it builds the scenes, says which keys
// are pressed and held, and which objects touch, since there is no physics geometry here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public enum KeyCode { N, R, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Time {
		/// <summary>
		/// Always 0.02 here; in Unity, deltaTime read in Update is the length of that frame.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
	}

	/// <summary>
	/// Unity smooths the keyboard Horizontal axis over several frames and throws for an axis it
	/// does not know; here GetAxis goes straight to -1, 0 or 1 and returns 0 for any other name.
	/// </summary>
	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

		// Only the Horizontal axis, from the arrow keys held.
		public static float GetAxis(string axisName) => axisName != "Horizontal" ? 0f :
			(held.Contains(KeyCode.RightArrow) ? 1f : 0f) - (held.Contains(KeyCode.LeftArrow) ? 1f : 0f);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), created = new List<MonoBehaviour>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int step)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		static Action<string> build;
		static int step;
		internal static string[] scenes;
		internal static Scene active;
		internal static int sceneToLoad = -1;

		public static IEnumerable<GameObject> Live => objects.Where(o => !o.destroyed);

		// A new play: nothing kept from the last one; the first scene of the build list is loaded.
		public static void Play(string[] buildList, Action<string> buildScene) {
			foreach (var o in objects) o.destroyed = true;
			Sweep();
			created.Clear();
			touching.Clear();
			(scenes, build, step) = (buildList, buildScene, 0);
			Load(0);
		}

		// One frame, with the keys pressed in it, the keys held, and the pairs of objects touching. It holds one
		// fixed step, or as many as fixedSteps says, as when the frame rate is not the fixed rate; then Update.
		public static void Step(IEnumerable<KeyCode> pressed, IEnumerable<KeyCode> held, IEnumerable<(GameObject, GameObject)> contacts, int fixedSteps = 1) {
			Input.pressed = new HashSet<KeyCode>(pressed);
			Input.held = new HashSet<KeyCode>(held);
			// Here Awake waits for the next Step, together with Start; Unity calls Awake as soon
			// as the object is made or the script added.
			var waking = created.ToList();
			created.Clear();
			foreach (var b in waking) Send(b, "Awake");
			foreach (var b in waking.Where(b => !b.gameObject.destroyed)) {
				b.started = true;
				Send(b, "Start");
			}
			for (int i = 0; i < fixedSteps; i++) {
				step++;
				foreach (var b in behaviours.Where(b => b.started).ToList()) Send(b, "FixedUpdate");
				var now = new HashSet<(GameObject, GameObject)>(contacts.Where(c => !c.Item1.destroyed && !c.Item2.destroyed));
				foreach (var (a, b) in now) {
					bool begins = !touching.Contains((a, b));
					Touch(a, b, begins);
					Touch(b, a, begins);
				}
				touching = now;
				// Here coroutines resume inside the fixed-step loop; Unity resumes WaitForSeconds
				// and null yields after Update.
				foreach (var r in routines.Where(r => r.step <= step).ToList()) {
					routines.Remove(r);
					if (!r.owner.gameObject.destroyed) Run(r.owner, r.routine);
				}
			}
			foreach (var b in behaviours.Where(b => b.started).ToList()) Send(b, "Update");
			Sweep();
			if (sceneToLoad >= 0) Load(sceneToLoad);
		}

		static void Touch(GameObject self, GameObject other, bool begins) {
			var collider = other.GetComponent<Collider>();
			foreach (var b in self.components.OfType<MonoBehaviour>().ToList()) {
				if (begins) Send(b, "OnTriggerEnter", collider);
				Send(b, "OnTriggerStay", collider);
			}
		}

		// Messages are found by name on each script, public or not; a script without one is passed over.
		static void Send(MonoBehaviour b, string message, params object[] args) {
			if (b.gameObject.destroyed || !b.gameObject.activeSelf) return;
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs a coroutine up to its next yield; a WaitForSeconds sets the step it goes on at.
		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
			int steps = Math.Max(1, (int)Math.Ceiling(seconds / (double)Time.deltaTime - 0.001));
			routines.Add((owner, routine, step + steps));
		}

		internal static void Add(GameObject o) {
			objects.Add(o);
			o.live = true;
			foreach (var b in o.components.OfType<MonoBehaviour>()) Register(b);
		}

		internal static void Register(MonoBehaviour b) {
			behaviours.Add(b);
			created.Add(b);
		}

		static void Sweep() {
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.gameObject.destroyed);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
		}

		static void Load(int index) {
			sceneToLoad = -1;
			foreach (var o in objects.Where(o => !o.kept)) o.destroyed = true;
			Sweep();
			active = new Scene(scenes[index], index);
			build(active.name);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public readonly record struct Scene(string name, int buildIndex);

	public static class SceneManager {
		public static Scene GetActiveScene() => Engine.active;
		public static void LoadScene(string sceneName) => Engine.sceneToLoad = Array.IndexOf(Engine.scenes, sceneName);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.sceneToLoad = sceneBuildIndex;
	}
}
