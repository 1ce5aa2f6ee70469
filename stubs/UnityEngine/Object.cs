// Stand-in for the Unity engine: objects, game objects and components, with only the members
// that the game and its host call. A destroyed object equals null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here. Unity's
		/// Equals, like its == operator, counts a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Host.Copy(original);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Host.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, asset, kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.Activation(this, !was);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy)
				Host.Wake(b);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public bool CompareTag(string t)
		{
			return gameObject.CompareTag(t);
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		// The copy that Instantiate makes; engine state is reset by the caller.
		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		internal bool awoken, started, enabledNow;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that can be
		/// kept and later passed to StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>
		/// World position is the sum of the ancestors' local positions, with parent rotation and
		/// scale ignored. Unity applies each parent's rotation and scale as well, so results differ
		/// under a turned or scaled parent.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		// Keeps the world position, as Unity's SetParent does by default.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		// Objects turn in the screen plane only, so these follow the z angle.
		public Vector3 right => new Vector3(MathF.Cos(Angle), MathF.Sin(Angle), 0f);
		public Vector3 up => new Vector3(-MathF.Sin(Angle), MathF.Cos(Angle), 0f);
		float Angle => localEulerAngles.z * MathF.PI / 180f;

		/// <summary>
		/// The relativeTo argument is ignored and the angles are simply added. Unity composes
		/// rotations as quaternions, where Self and World give different results once more than one
		/// axis turns.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			localEulerAngles = localEulerAngles + eulers;
		}
	}
}
