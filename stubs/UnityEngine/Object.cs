// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: the object model the game's scripts run on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.QueueDestroy(obj, Time.time + t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !(c is Behaviour && !((Behaviour)c).enabled)) found.Add(c);
			}
			// an array of the asked type, as Unity returns, so "as GameObject[]" works
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool m_Active = true, keepOnLoad, isAsset;
		Transform m_Transform;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is set that
		/// is not defined in its tag manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			components.Add(m_Transform);
			Engine.objects.Add(this);
		}
		internal GameObject(string name, bool asset) : this(name) { if (asset) { isAsset = true; Engine.objects.Remove(this); } }

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !m_Active) return false;
				Transform p = m_Transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (value == m_Active) return;
			List<MonoBehaviour> before = Engine.LiveBehaviours(this);
			m_Active = value;
			List<MonoBehaviour> after = Engine.LiveBehaviours(this);
			if (value)
			{
				foreach (MonoBehaviour mb in after) if (!before.Contains(mb)) mb.Wake();
			}
			else
			{
				foreach (MonoBehaviour mb in before) if (!after.Contains(mb)) mb.Sleep();
			}
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = m_Transform;
			t.Attach(this);
			t.CopyFrom(old);
			components[components.IndexOf(old)] = t;
			m_Transform = t;
			old.destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_Transform;
			}
			if (Engine.NeedsRectTransform(type) && !(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).Wake();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy)
			{
				T own = GetComponent<T>();
				if (own != null) return own;
			}
			foreach (Transform child in m_Transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		/// <summary>
		/// Components on inactive children are included here, unlike Unity's parameterless
		/// GetComponentsInChildren, which skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> all = new List<T>(GetComponents<T>());
			foreach (Transform child in m_Transform.children) all.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return all.ToArray();
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, Messages.NoValue, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, Messages.NoValue, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, options); }
		public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, Messages.NoValue, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { Messages.Broadcast(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, Messages.NoValue, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Messages.Broadcast(this, methodName, value, options); }

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		GameObject m_GameObject;
		internal void Attach(GameObject go) { m_GameObject = go; }
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string t) { return m_GameObject.tag == t; }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value == m_Enabled) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || !gameObject.activeInHierarchy) return;
				if (value) mb.Wake(); else Engine.Call(mb, "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Awake once, then OnEnable when enabled (on AddComponent or activation)
		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
				if (destroyed) return;
			}
			if (m_Enabled) Engine.Call(this, "OnEnable");
		}
		internal void Sleep()
		{
			if (awoken && m_Enabled) Engine.Call(this, "OnDisable");
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
		public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.owner == this && r.stack.Contains(routine)); }
		public void StopCoroutine(Coroutine routine) { Engine.routines.RemoveAll(r => r.handle == routine); }
		public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.timers.Any(t => t.owner == this && t.method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal float m_Progress;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation = true;
	}

	// SendMessage and BroadcastMessage: a method of that name, of any access, on each enabled component of an active object
	static class Messages
	{
		internal static readonly object NoValue = new object();

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!Deliver(go, name, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in Hierarchy(go)) any |= Deliver(g, name, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
		}

		static bool Deliver(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Disabled behaviours are skipped here, unlike Unity, which also delivers the
				// message to disabled scripts on an active object.
				if (mb == null || mb.destroyed || !mb.enabled) continue;
				List<MethodInfo> candidates = Engine.Methods(mb.GetType(), name);
				if (candidates.Count == 0) continue;
				any = true;
				MethodInfo m = value == NoValue ? null : candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, value));
				if (m == null) m = candidates.FirstOrDefault(x => x.GetParameters().Length == 0);
				if (m == null)
				{
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + (value == NoValue ? ": calling function with no parameters but the function requires 1." : ": calling function with a parameter of the wrong type."));
					continue;
				}
				object result = Engine.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			}
			return any;
		}

		static bool Fits(Type t, object value) { return value == null ? !t.IsValueType : t.IsInstanceOfType(value); }
	}
}
