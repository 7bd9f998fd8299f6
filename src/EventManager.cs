using System;
using System.Collections.Generic;

/// <summary>
/// Static message hub. An event is an enum value (type and value), so members of two enums with
/// the same number are different events. Listeners run in the order added.
/// </summary>
public static class EventManager
{
	private static Dictionary<Enum, List<Delegate>> listeners = new Dictionary<Enum, List<Delegate>>();

	public static void AddListener(Enum type, Action listener)
	{
		Add(type, listener);
	}

	public static void AddListener<T>(Enum type, Action<T> listener)
	{
		Add(type, listener);
	}

	public static void AddListener<T1, T2>(Enum type, Action<T1, T2> listener)
	{
		Add(type, listener);
	}

	public static void Broadcast(Enum type)
	{
		Send<Action>(type, delegate(Action a) { a(); });
	}

	public static void Broadcast<T>(Enum type, T arg)
	{
		Send<Action<T>>(type, delegate(Action<T> a) { a(arg); });
	}

	public static void Broadcast<T1, T2>(Enum type, T1 arg1, T2 arg2)
	{
		Send<Action<T1, T2>>(type, delegate(Action<T1, T2> a) { a(arg1, arg2); });
	}

	private static void Add(Enum type, Delegate listener)
	{
		if (listener == null) return;
		List<Delegate> list;
		if (!listeners.TryGetValue(type, out list))
		{
			list = new List<Delegate>();
			listeners[type] = list;
		}
		list.Add(listener);
	}

	private static void Send<D>(Enum type, Action<D> call) where D : class
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(type, out list)) return;
		// A copy, so listeners may add listeners while this runs.
		foreach (Delegate d in list.ToArray())
		{
			// Nothing removes listeners, so those whose object was destroyed are dropped here.
			UnityEngine.Object target = d.Target as UnityEngine.Object;
			if (d.Target is UnityEngine.Object && target == null)
			{
				list.Remove(d);
				continue;
			}
			// A listener added with other argument types is skipped.
			D listener = d as D;
			if (listener != null) call(listener);
		}
	}
}
