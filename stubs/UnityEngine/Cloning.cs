// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy (serialized fields copied, inner references remapped)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloning
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object CloneTree(GameObject original, Component wanted)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = CopyObject(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			foreach ((Component source, Component target) in pairs)
			{
				CopyFields(source, target, map);
			}
			Engine.Sync(copy);
			return wanted is null ? copy : (Object)map[wanted];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent is not null)
			{
				go.transform.AttachCopy(parent);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in source.transform.children)
			{
				if (!child.gameObject.destroyed)
				{
					CopyObject(child.gameObject, go.transform, map, pairs);
				}
			}
			return go;
		}

		static void CopyFields(Component source, Component target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (engine ? Copied(f, true) : Copied(f, false))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map));
					}
				}
			}
		}

		static bool Copied(FieldInfo f, bool everyField)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			return everyField || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			// A null stays null in this stub, while Unity's serializer gives the clone a new
			// instance for a null field of a plain [Serializable] class.
			if (value is null || value is string)
			{
				return value;
			}
			if (value is Object unityObject)
			{
				return map.TryGetValue(unityObject, out object mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum)
			{
				return value;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			// Dictionaries and other values Unity does not serialize pass to the clone as the same
			// reference here, while Unity leaves such fields as the clone's constructor set them.
			if (type.Assembly == typeof(Object).Assembly || !IsPlainSerializable(type))
			{
				return value;
			}
			if (type.IsValueType)
			{
				object boxed = RuntimeHelpers.GetObjectValue(value);
				CopyPlainFields(value, boxed, type, map);
				return boxed;
			}
			// This map keeps a plain object that several fields share as one shared copy in the
			// clone, while Unity, without SerializeReference, gives each field its own copy.
			if (map.TryGetValue(value, out object done))
			{
				return done;
			}
			object plain = type.GetConstructor(Declared, null, Type.EmptyTypes, null) is null
				? RuntimeHelpers.GetUninitializedObject(type)
				: Activator.CreateInstance(type, true);
			map[value] = plain;
			CopyPlainFields(value, plain, type, map);
			return plain;
		}

		static void CopyPlainFields(object source, object target, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t is not null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (Copied(f, false))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map));
					}
				}
			}
		}

		static bool IsPlainSerializable(Type type)
		{
			if (!type.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			string assembly = type.Assembly.GetName().Name;
			return type.Assembly != typeof(object).Assembly && !assembly.StartsWith("System") && !assembly.StartsWith("Microsoft");
		}
	}
}
