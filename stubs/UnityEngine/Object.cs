// Stand-in for Unity's UnityEngine.Object: plain; a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }

	public partial class Object
	{
		static int lastId;
		int id = ++lastId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return id;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Clones a GameObject with its components and children.</summary>
		public static Object Instantiate(Object original)
		{
			// Unity also accepts a component, clones its GameObject and returns the copy of that
			// component. Here any argument other than a GameObject throws InvalidCastException at
			// this cast.
			return ((GameObject)original).Clone(null);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.destroyQueue.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		internal virtual Object CloneFields()
		{
			Object copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
