// A stand-in for the Unity engine (it is not the engine): objects, components and behaviours,
// with only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Only GameObjects are destroyed; a component passed here is ignored in this stub, unlike
		/// Unity, which removes the component.
		/// </summary>
		public static void DestroyImmediate(Object o) {
			GameObject go = o as GameObject;
			if (go == null || go.destroyed)
				return;
			go.destroyed = true;
			Engine.objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyImmediate(child.gameObject);
			go.transform.parent = null;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the object through a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelfValue = true;
		internal List<Component> components = new List<Component>();

		public GameObject() {
			name = "New Game Object";
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelfValue = value; }

		public static GameObject Find(string name) { return Engine.objects.Find(go => go.name == name && go.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + className)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					received |= Engine.Call((MonoBehaviour)c, methodName, value);
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// The world position is the parents' positions added together, ignoring their rotation and
		/// scale, unlike Unity's Transform.
		/// </summary>
		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Transform parent {
			get { return parentValue; }
			set {
				Vector3 world = position;
				if (parentValue != null)
					parentValue.children.Remove(this);
				parentValue = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine_Auto(IEnumerator routine) { Engine.StartCoroutine(routine); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, time = Time.time + time }); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
