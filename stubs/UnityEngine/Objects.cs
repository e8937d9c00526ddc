// A stand-in for the Unity engine, not the engine: objects, components and the scene graph, at
// their plainest, for the game's scripts and the host that drives them (see Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool dead { get { return destroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.dead, bNull = (object)b == null || b.dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Clones the object with its children and components; the clone joins the scene and its
		// scripts wake at once. Cloning a Transform gives the clone's Transform.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((original as GameObject) ?? ((Component)original).gameObject).Clone("(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Join();
			return original is GameObject ? (Object)copy : copy.transform;
		}

		public static void Destroy(Object obj, float t = 0) {
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object[] FindSceneObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.scene) {
				found.Add(go);
				found.AddRange(go.components);
			}
			found = found.Where(type.IsInstanceOfType).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		// A new object joins the scene; Host.Prefab keeps one out of it.
		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool join) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (join) {
				inScene = true;
				scene.Add(this);
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component {
			return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (inScene)
				Host.Send(c, "Awake", null);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			// The options are ignored here, so a message no component takes passes silently, while
			// Unity logs an error for RequireReceiver.
			SendMessage(methodName, (object)null);
		}

		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray())
				Host.Send(c, methodName, value);
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return scene.FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(g => g.tag == tag).ToArray();
		}

		internal IEnumerable<GameObject> Subtree() {
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Subtree())
					yield return g;
		}

		internal GameObject Clone(string suffix) {
			GameObject copy = new GameObject(name + suffix, false) { tag = tag };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (!(c is Transform))
					copy.components.Add(c.Copy(copy));
			foreach (Transform child in transform.children)
				child.gameObject.Clone("").transform.parent = copy.transform;
			return copy;
		}

		internal void Join() {
			List<GameObject> all = Subtree().ToList();
			foreach (GameObject g in all) {
				g.inScene = true;
				scene.Add(g);
			}
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					Host.Send(c, "Awake", null);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool dead { get { return destroyed || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(GameObject owner) {
			// Fields are copied as they are, so a reference into the cloned hierarchy still points
			// at the original, while Unity repoints it to the clone's counterpart.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	// Keeps world position and rotation; a child moves and turns with its parent.
	public class Transform : Component {
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return worldPosition; }
			set { Move(value - worldPosition); }
		}

		public Quaternion rotation {
			get { return worldRotation; }
			set {
				Quaternion turn = value * Quaternion.Inverse(worldRotation);
				worldRotation = value;
				foreach (Transform child in children)
					child.Turn(turn, worldPosition);
			}
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				if ((object)parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add(this);
			}
		}

		void Move(Vector3 delta) {
			worldPosition = worldPosition + delta;
			foreach (Transform child in children)
				child.Move(delta);
		}

		void Turn(Quaternion turn, Vector3 pivot) {
			worldPosition = pivot + turn * (worldPosition - pivot);
			worldRotation = turn * worldRotation;
			foreach (Transform child in children)
				child.Turn(turn, pivot);
		}
	}

	public class MonoBehaviour : Component {
		// Runs the routine to its first yield now; the frame resumes it when its wait is over.
		public void StartCoroutine(IEnumerator routine) {
			Host.Resume(this, routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
