// Stand-in for the Unity engine: objects, game objects, components, transforms and scripts.
// The frame loop, messages and cloning behind them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }

	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>A destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.MarkDestroy(obj); }
		public static void DestroyObject(Object obj) { Engine.MarkDestroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					// Only components are collected, so asking for GameObject gives an empty
					// array, unlike Unity, which returns every active GameObject.
					if (c is T) found.Add((T)(Object)c);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal bool isPrefab;
		internal bool keep;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.owner = this;
			components.Add(_transform);
			Engine.Created(this);
		}

		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active
		{
			get { return activeSelf; }
			set { Engine.SetActive(this, value, false); }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state) { Engine.SetActive(this, state, true); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Engine.Attach(this, c);
			Engine.Activate(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return c as T;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) found.Add(c as T);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			// Inactive children are searched too, unlike Unity, whose GetComponentInChildren
			// returns a component only when it sits on an active GameObject.
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in _transform.children)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		/// <summary>The first active object with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Live())
			{
				// The whole name must match, unlike Unity, where a name containing '/' is read as
				// a path through the hierarchy.
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.Live())
			{
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Live())
			{
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position
		{
			// The parent's localScale is never applied, unlike Unity, where a child's world
			// position is also scaled by its parents.
			get { return _parent == null ? localPos : _parent.position + _parent.rotation * localPos; }
			set { localPos = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRot : _parent.rotation * localRot; }
			set { localRot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
			{
				if (child.name == name) return child;
			}
			return null;
		}

		internal void AttachLocal(Transform newParent)
		{
			_parent = newParent;
			newParent.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		/// <summary>A disabled script gets no FixedUpdate, Update, LateUpdate or OnGUI.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				// Disabling sends no OnDisable, unlike Unity, which calls OnDisable when an
				// enabled script on an active object is disabled.
				if (isEnabled == value) return;
				isEnabled = value;
				if (value) Engine.Enabled(this);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.Call(this, methodName, null, false, false) as IEnumerator;
			return routine == null ? null : Engine.StartRoutine(this, routine, methodName);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, null); }
	}
}
