// Stand-in for Unity's Instantiate: copies a whole hierarchy with its components, points references inside it at the copies, then wakes the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			foreach (MonoBehaviour mb in Engine.LiveBehaviours(copy)) mb.Wake();
			return original is GameObject ? copy : map[original];
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<Object, Object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_Active = source.m_Active;
			map[source] = go;
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			Transform t = go.transform;
			map[source.transform] = t;
			if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
			t.m_LocalPosition = source.transform.m_LocalPosition;
			t.m_LocalRotation = source.transform.m_LocalRotation;
			t.m_LocalScale = source.transform.m_LocalScale;
			if (t is RectTransform) CopyFields(source.transform, t, map);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.Attach(go);
				go.components.Add(nc);
				map[c] = nc;
				if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		// serialized fields: public or [SerializeField] ones of game classes; every field of the stand-in's own classes
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engine && f.IsPublic && typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool engine)
		{
			if (v == null) return null;
			if (v is Object) { Object mapped; return map.TryGetValue((Object)v, out mapped) ? mapped : v; }
			Type type = v.GetType();
			// Delegates are handed to the copy as they are; Unity does not serialize delegate
			// fields, so its clone keeps the field's initial value.
			if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType || v is Delegate) return v;
			if (v is Array)
			{
				Array a = (Array)v, b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return b;
			}
			if (v is IList && type.IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) l.Add(CopyValue(o, map, engine));
				return l;
			}
			if (type.IsSerializable || engine && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(v), map, engine));
				return copy;
			}
			return v;
		}
	}
}
