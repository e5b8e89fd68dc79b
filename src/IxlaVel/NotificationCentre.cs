using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Name based notifications from buttons to scripts. An observer registers a name, and a post of
/// that name calls the observer's method of the same name (private too) with the ButtonEventArgs.
/// Observers destroyed with their scene are dropped.
/// </summary>
public static class NotificationCentre
{
	static Dictionary<string, List<object>> observers = new Dictionary<string, List<object>>();
	
	const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	
	public static void AddObserver(object observer, string name)
	{
		if(observer == null || string.IsNullOrEmpty(name))
		{
			return;
		}
		
		List<object> list;
		if(!observers.TryGetValue(name, out list))
		{
			list = new List<object>();
			observers.Add(name, list);
		}
		
		list.RemoveAll(isDestroyed);
		if(!list.Contains(observer))
		{
			list.Add(observer);
		}
	}
	
	/// <summary>
	/// Calls every live observer of name. An exception thrown by one observer does not stop the
	/// others; the first one is thrown again once all have been called.
	/// </summary>
	public static void PostNotification(string name, ButtonEventArgs args)
	{
		if(string.IsNullOrEmpty(name))
		{
			return;
		}
		
		List<object> list;
		if(!observers.TryGetValue(name, out list))
		{
			return;
		}
		
		list.RemoveAll(isDestroyed);
		
		ExceptionDispatchInfo firstError = null;
		
		// A copy, so observers may add or drop observers while being called.
		foreach(object observer in list.ToArray())
		{
			if(isDestroyed(observer))
			{
				continue;
			}
			
			MethodInfo method = findMethod(observer.GetType(), name);
			if(method == null)
			{
				Debug.LogWarning("NotificationCentre: " + observer.GetType().Name + " has no method " + name);
				continue;
			}
			
			object[] parameters = method.GetParameters().Length == 0 ? null : new object[] { args };
			try
			{
				method.Invoke(observer, parameters);
			}
			catch(TargetInvocationException ex)
			{
				if(firstError == null)
				{
					firstError = ExceptionDispatchInfo.Capture(ex.InnerException != null ? ex.InnerException : ex);
				}
			}
		}
		
		if(firstError != null)
		{
			firstError.Throw();
		}
	}
	
	/// <summary>
	/// A method of that name taking no argument or the ButtonEventArgs, searched from the
	/// observer's own type down to its base types.
	/// </summary>
	static MethodInfo findMethod(System.Type type, string name)
	{
		for(System.Type t = type; t != null; t = t.BaseType)
		{
			foreach(MethodInfo method in t.GetMethods(MethodFlags))
			{
				if(method.Name != name)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if(parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(ButtonEventArgs))))
				{
					return method;
				}
			}
		}
		return null;
	}
	
	static bool isDestroyed(object observer)
	{
		// UnityEngine.Object compares equal to null once destroyed.
		UnityEngine.Object unityObj = observer as UnityEngine.Object;
		return observer == null || ((object)unityObj != null && unityObj == null);
	}
}
