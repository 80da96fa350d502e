// Stand-in for the Unity engine, not the engine itself: its objects, components and scripts, with
// only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A live, active copy of a GameObject, its components copied with their field values.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			// The copy is always active, even from the inactive traffic prefab; Unity gives a
			// clone the active state of its original.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only this object's components are copied, with field values as they are, so a field
			// naming the source's own component still names it; Unity also copies children and
			// points such fields at the copy.
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.Add(c.Copy());
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = (Transform)Add(new Transform());
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent (Type type) { return Add((Component)Activator.CreateInstance(type)); }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }

		// Calls the named method, private too, on each of this object's scripts.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour s in GetComponents<MonoBehaviour>())
				Engine.Call(s, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal override Component Copy () {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.AnyMember).Invoke(this, null));
		}
		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public static void print (object message) { Debug.Log(message); }
	}

	// Positions are world positions and rotations stay the identity, so Translate moves along the
	// world axes.
	public sealed class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public void Translate (float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate (Vector3 translation) { position = position + translation; }
	}

	// A box of the given size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Holds (float x, float y) {
			Vector3 p = transform.position;
			return Math.Abs(x - p.x) * 2 <= size.x && Math.Abs(y - p.y) * 2 <= size.y;
		}
		internal bool Overlaps (Collider other) {
			Vector3 d = transform.position - other.transform.position;
			Vector3 s = size + other.size;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}
	}
}
