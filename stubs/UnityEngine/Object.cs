// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, ScriptableObject, attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		/// <summary>
		/// The delay t is ignored in this stub and the object is queued at once, unlike Unity,
		/// which destroys it after t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
		/// <summary>
		/// This stub marks the root of the object's hierarchy, so passing a child keeps its whole
		/// tree. Unity keeps only root objects or components on them, and only warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, self = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool register)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (register) Engine.Objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.SyncTree(transform);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			if (t == typeof(RectTransform) || t == typeof(Transform))
				return t == typeof(Transform) ? transform : transform.MakeRect();
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in transform.children.ToArray())
				foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				{
					if (b.destroyed) continue;
					MethodInfo m = Engine.FindMethod(b.GetType(), methodName, value);
					if (m == null) continue;
					found = true;
					ParameterInfo[] ps = m.GetParameters();
					object arg = value ?? (ps.Length == 1 && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
					Engine.Invoke(b, m, ps.Length == 0 ? null : new[] { arg });
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public virtual Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on != value) { on = value; if (this is MonoBehaviour) Engine.Sync((MonoBehaviour)this); } }
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(t, true);
			so.name = "";
			foreach (string msg in new[] { "Awake", "OnEnable" })
			{
				MethodInfo m = Engine.FindMethod(t, msg, null);
				if (m != null) Engine.Invoke(so, m, null);
			}
			return so;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
	}
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
