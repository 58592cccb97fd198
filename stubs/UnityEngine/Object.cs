// Stand-in for the Unity engine: renders nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public HideFlags hideFlags;
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroys.Add((obj, Engine.time + t)); }
		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.kept = true;
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		/// <summary>
		/// Only components on active objects are searched, so asking for GameObject gives an empty
		/// array here, unlike Unity.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

		public static T Instantiate<T>(T original) where T : Object => Clone(original, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

		static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject copy = CopyTree(source, null, map, pairs);
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			// Every instance field, private ones included, is copied, and references into the
			// copied tree are pointed at their copies. Unity copies only serialized fields and
			// leaves the rest at their defaults.
			foreach (var (from, to) in pairs)
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(to, Remap(f.GetValue(from), map));
			foreach (var (_, to) in pairs)
				Engine.Added(to);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var copy = new GameObject(source.name + (parent ? "" : "(Clone)")) { tag = source.tag, layer = source.layer, activeSelfField = source.activeSelfField };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.ToArray())
				if (!(c is Transform))
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = copy;
					copy.components.Add(n);
					map[c] = n;
					pairs.Add((c, n));
				}
			foreach (Transform child in source.transform.children.ToArray())
				CopyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out object n) ? n : v;
			if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++)
					c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l)
					c.Add(Remap(e, map));
				return c;
			}
			// Anything else, arrays of value types among them, is shared with the original rather
			// than copied as Unity's serialization would.
			return v;
		}
	}
}
