// Stands in for the Xperia Play gamepad plugin. Handlers (XperiaEventHandler objects, an interface the
// game declares) register with AddHandler; the host raises an event to all of them with
// Raise<XperiaEventHandler>(h => h.CrossButton(XperiaInput.EventType.Pressed)).
using System;
using System.Collections.Generic;

public static class XperiaInput
{
	public enum EventType { Pressed, Released }

	static List<object> s_handlers = new List<object>();

	public static void AddHandler(object a_handler)
	{
		if (!s_handlers.Contains(a_handler))
		{
			s_handlers.Add(a_handler);
		}
	}

	public static void RemoveHandler(object a_handler)
	{
		s_handlers.Remove(a_handler);
	}

	// Calls a_event on every registered handler of type T; handlers whose object was destroyed are dropped.
	public static void Raise<T>(Action<T> a_event)
	{
		s_handlers.RemoveAll(h => h is UnityEngine.Object && (UnityEngine.Object)h == null);
		foreach (object h in s_handlers.ToArray())
		{
			if (h is T)
			{
				a_event((T)h);
			}
		}
	}

	internal static void Clear()
	{
		s_handlers.Clear();
	}
}
