// Stand-in for the Messenger event script: listeners by event name, for callbacks of up to five
// arguments; a broadcast calls every listener of that name.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, K>(T arg1, U arg2, V arg3, K arg4);
public delegate void Callback<T, U, V, K, Z>(T arg1, U arg2, V arg3, K arg4, Z arg5);

public static class Messenger
{
    internal static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    internal static void Add(string eventType, Delegate handler)
    {
        Delegate old;
        listeners.TryGetValue(eventType, out old);
        listeners[eventType] = Delegate.Combine(old, handler);
    }

    internal static void Remove(string eventType, Delegate handler)
    {
        Delegate old;
        if (!listeners.TryGetValue(eventType, out old)) return;
        Delegate rest = Delegate.Remove(old, handler);
        if (rest == null) listeners.Remove(eventType);
        else listeners[eventType] = rest;
    }

    /// <summary>
    /// A name registered with other argument types gives null here, so that broadcast silently does
    /// nothing; the messenger script this imitates throws a broadcast exception on such a mismatch.
    /// </summary>
    internal static T Get<T>(string eventType) where T : class
    {
        Delegate d;
        listeners.TryGetValue(eventType, out d);
        return d as T;
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void Broadcast(string eventType) { Callback c = Get<Callback>(eventType); if (c != null) c(); }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1) { Callback<T> c = Messenger.Get<Callback<T>>(eventType); if (c != null) c(arg1); }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2) { Callback<T, U> c = Messenger.Get<Callback<T, U>>(eventType); if (c != null) c(arg1, arg2); }
}

public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Callback<T, U, V> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3) { Callback<T, U, V> c = Messenger.Get<Callback<T, U, V>>(eventType); if (c != null) c(arg1, arg2, arg3); }
}

public static class Messenger<T, U, V, K>
{
    public static void AddListener(string eventType, Callback<T, U, V, K> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V, K> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4) { Callback<T, U, V, K> c = Messenger.Get<Callback<T, U, V, K>>(eventType); if (c != null) c(arg1, arg2, arg3, arg4); }
}

public static class Messenger<T, U, V, K, Z>
{
    public static void AddListener(string eventType, Callback<T, U, V, K, Z> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V, K, Z> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4, Z arg5) { Callback<T, U, V, K, Z> c = Messenger.Get<Callback<T, U, V, K, Z>>(eventType); if (c != null) c(arg1, arg2, arg3, arg4, arg5); }
}
