using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Types found by name, and the members that scripts reach by name.
/// </summary>
public static class ReflectionUtils
{
	/// <summary>
	/// The type of that full name in the context's assembly, else in any loaded assembly; null when there is none.
	/// </summary>
	public static Type GetTypeUsingAssembly(string fullTypeName, object context)
	{
		if(string.IsNullOrEmpty(fullTypeName))
		{
			return null;
		}
		Type type = context != null ? context.GetType().Assembly.GetType(fullTypeName, false) : null;
		if(type != null)
		{
			return type;
		}
		foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			type = assembly.GetType(fullTypeName, false);
			if(type != null)
			{
				return type;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The value of a public field or property; null when the object has none of that name.
	/// </summary>
	public static object GetMember(object target, string name)
	{
		if(target == null)
		{
			return null;
		}
		Type type = target.GetType();
		FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
		if(field != null)
		{
			return field.GetValue(target);
		}
		PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
		return property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(target, null) : null;
	}
	
	private static MethodInfo FindMethod(object target, string name, int arity)
	{
		MethodInfo fallback = null;
		foreach(MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			if(method.Name != name)
			{
				continue;
			}
			int count = method.GetParameters().Length;
			if(count == arity)
			{
				return method;
			}
			// A method that takes one unused string can be called with none.
			if(arity == 0 && count == 1)
			{
				fallback = method;
			}
		}
		return fallback;
	}
	
	public static bool HasMethod(object target, string name, int arity)
	{
		return FindMethod(target, name, arity) != null;
	}
	
	/// <summary>
	/// Calls a public method with string arguments converted to its parameter types.
	/// </summary>
	public static object Invoke(object target, string name, List<string> args)
	{
		MethodInfo method = FindMethod(target, name, args.Count);
		if(method == null)
		{
			telvaTro.XMLScript.ScriptManager.Error(target.GetType().Name + " has no method '" + name + "' with " + args.Count + " arguments");
			return null;
		}
		ParameterInfo[] parameters = method.GetParameters();
		object[] values = new object[parameters.Length];
		for(int i = 0; i < parameters.Length; i++)
		{
			string arg = i < args.Count ? args[i].Trim() : string.Empty;
			Type type = parameters[i].ParameterType;
			if(type == typeof(string) || type == typeof(object))
			{
				values[i] = arg;
			}
			else if(type.IsEnum)
			{
				values[i] = Enum.Parse(type, arg, true);
			}
			else
			{
				values[i] = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			}
		}
		try
		{
			return method.Invoke(target, values);
		}
		catch(TargetInvocationException e)
		{
			UnityEngine.Debug.LogException(e.InnerException);
			return null;
		}
	}
}
