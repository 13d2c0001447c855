// Stand-in for the Unity engine: game objects, their components and the scripts' base class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		// Only game objects are copied here; the copy is live, the original may be a template.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Passing a component instead of a GameObject throws here; Unity clones that
			// component's GameObject.
			var source = (GameObject)original;
			var copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
			copy.activeSelf = source.activeSelf;
			copy.components.Clear();
			copy.components.AddRange(source.components.Select(c => c.CopyTo(copy)));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Add(copy);
			return copy;
		}

		// Takes effect at once for the messages of the engine; the object leaves at the end of the step.
		public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		internal bool live, destroyed, kept;

		// A scene object; a template (prefab) is only brought to life by Instantiate.
		public GameObject(string name, bool prefab = false) {
			this.name = name;
			AddComponent<Transform>();
			if (!prefab) Engine.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (live && component is MonoBehaviour behaviour) Engine.Register(behaviour);
			return component;
		}

		public override string ToString() => name;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
		public static void print(object message) => System.Console.Error.WriteLine(message);
	}

	public class Collider : Component { }

	public class Camera : Component {
		/// <summary>
		/// Unity's Camera.main wants a camera tagged MainCamera; this one takes the first live
		/// Camera whatever its tag, so the example's Untagged camera counts.
		/// </summary>
		public static Camera main => Engine.Live.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		/// <summary>
		/// Starts as all zeros here; Unity's SpriteRenderer color starts white.
		/// </summary>
		public Color color;
	}

	public class TextMesh : Component {
		public string text = "";
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public Color color;
	}
}
