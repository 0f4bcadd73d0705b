// Stand-in for Unity's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// A plain stand-in of the engine, not a rebuild: no rotation or scale enters a position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		public HideFlags hideFlags;

		/// <summary>
		/// Puts a prefab copy from Resources.Load into the scene, at its root, and returns it.
		/// </summary>
		public static Object Instantiate(Object original) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			((GameObject)original).transform.parent = null;
			return original;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>
		/// Takes the object and its children out of the scene.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) gameObject.transform.Detach();
		}

		public static void DestroyImmediate(Object obj) { Destroy(obj); }

		public override string ToString() { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// A new GameObject joins the scene at its root.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(transform);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag); }

		public static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(o => o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 forward = new Vector3(0f, 0f, 1f);

		/// <summary>
		/// Setting it moves the object under that parent, or to the scene's root for null.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Detach();
				parentTransform = value;
				(value == null ? Engine.roots : value.children).Add(this);
			}
		}

		internal void Detach() {
			(parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
			parentTransform = null;
		}

		/// <summary>
		/// The world position: the parents' local positions added up.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void LookAt(Vector3 worldPosition) { forward = (worldPosition - position).normalized; }
	}
}
