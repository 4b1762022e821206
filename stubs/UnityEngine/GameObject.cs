// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour: plain; the frame loop in
// Engine.cs sends them their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		internal bool loaded;

		/// <summary>
		/// Unlike Unity, where AddComponent on an active object runs Awake and OnEnable before it
		/// returns, this stub's AddComponent sends no message of its own.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Calls OnEnable/OnDisable on the behaviours whose state changes, here and below.</summary>
		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = (GameObject)CloneFields();
			copy.name = parent == null ? name + "(Clone)" : name;
			copy.components = new List<Component>();
			copy.loaded = false;
			Engine.objects.Add(copy);
			foreach (Component c in components)
			{
				Component cc = c is Transform t ? t.CloneTransform() : (Component)c.CloneFields();
				cc.gameObject = copy;
				cc.ResetState();
				copy.components.Add(cc);
			}
			copy.transform.SetParent(parent, false);
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			active = false;
			transform.SetParent(null, false);
			foreach (Component c in components.ToArray())
			{
				if (!(c is Transform))
				{
					c.DestroyNow();
				}
			}
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public partial class Component : Object
	{
		internal bool awoken;
		internal bool enabledSent;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		internal virtual bool IsOn()
		{
			return !destroyed && gameObject.activeInHierarchy;
		}

		internal void ResetState()
		{
			awoken = enabledSent = started = destroyed = false;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}
			destroyed = true;
			Engine.Refresh(this);
			if (awoken)
			{
				Engine.Send(this, "OnDestroy");
			}
			gameObject.components.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				Engine.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return IsOn(); } }

		internal override bool IsOn()
		{
			return isEnabled && base.IsOn();
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity logs an error and starts nothing when the behaviour's GameObject is inactive;
			// this stub has no such check and steps the routine to its first yield at once.
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
