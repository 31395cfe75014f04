// Stand-in for the Unity engine: message dispatch by method name (Awake, Update, Invoke targets, SendMessage ...)
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArgument)
		{
			if (cache.TryGetValue((type, name, withArgument), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t is not null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int count = m.GetParameters().Length;
					if (count == (withArgument ? 1 : 0))
					{
						found = m;
						break;
					}
					if (count <= 1)
					{
						other = m;
					}
				}
				found = found ?? other;
				if (found is not null)
				{
					break;
				}
			}
			cache[(type, name, withArgument)] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, MethodInfo method, object argument, bool hasArgument)
		{
			object[] args = null;
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				object value = hasArgument ? argument : null;
				if (value is null && type.IsValueType)
				{
					value = Activator.CreateInstance(type);
				}
				args = new object[] { value };
			}
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception ex)
			{
				Report(ex, target, method.Name);
				return null;
			}
		}

		internal static bool Call(MonoBehaviour target, string name)
		{
			MethodInfo method = Find(target.GetType(), name, false);
			if (method is null)
			{
				return false;
			}
			Call(target, method, null, false);
			return true;
		}

		/// <summary>
		/// Logs one error line with the exception type, message, target and only the first stack
		/// frame; Unity logs the exception with its full stack trace.
		/// </summary>
		internal static void Report(Exception ex, object target, string methodName)
		{
			string where = target is null ? methodName : target.GetType().Name + "." + methodName;
			string line = "";
			if (ex.StackTrace is not null)
			{
				string first = ex.StackTrace.Split('\n')[0].Trim();
				line = " (" + first + ")";
			}
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + " at " + where + line);
		}

		internal static void Send(GameObject go, string name, object argument, bool hasArgument, SendMessageOptions options)
		{
			if (!go.activeInHierarchy || go.asset || go.destroyed)
			{
				return;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour behaviour && !behaviour.destroyed)
				{
					MethodInfo method = Find(behaviour.GetType(), name, hasArgument);
					if (method is not null)
					{
						received = true;
						Call(behaviour, method, argument, hasArgument);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
			}
		}
	}
}
