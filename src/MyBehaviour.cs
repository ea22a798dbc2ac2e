/*
 * Base for components that subscribe to Messenger events and keep a record of them. Each
 * AddListener overload registers with the Messenger of matching arity and records the event name.
 * Each RemoveListener overload unregisters and drops the name. On destroy, the subclass's Release
 * runs before CheckEvents, which logs any names still recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MyBehaviour : MonoBehaviour
{

	/// <summary>
	/// Holds one entry per event name, whatever handler or overload added it.
	/// </summary>
	public List<string> events = new List<string> ();


	public abstract void Release ();

	public void AddListener (string eventType, Callback handler)
	{
		// Duplicates are judged by name alone. A second handler, or the same name with a different
		// argument count, is refused with an error and never reaches Messenger.
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger.AddListener (eventType, handler);
		events.Add(eventType);
	}

	public void AddListener<T> (string eventType, Callback<T> handler)
	{
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger<T>.AddListener (eventType, handler);
		events.Add(eventType);
	}

	public void AddListener<T, U> (string eventType, Callback<T, U> handler)
	{
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger<T, U>.AddListener (eventType, handler);
		events.Add (eventType);
	}

	public void AddListener<T, U, V> (string eventType, Callback<T, U, V> handler)
	{
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger<T, U, V>.AddListener (eventType, handler);
		events.Add (eventType);
	}

	public void AddListener<T, U, V, K> (string eventType, Callback<T, U, V, K> handler)
	{
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger<T, U, V, K>.AddListener (eventType, handler);
		events.Add (eventType);
	}

	public void AddListener<T, U, V, K, Z> (string eventType, Callback<T, U, V, K, Z> handler)
	{
		if (events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;	
		}
		Messenger<T, U, V, K, Z>.AddListener (eventType, handler);
		events.Add (eventType);
	}

	public void RemoveListener (string eventType, Callback handler)
	{
		// A name never added here logs an error and skips Messenger, even if another component
		// listens to it.
		if( !events.Contains(eventType)){
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger.RemoveListener (eventType, handler);
		// List.Remove drops only the first match; because names are kept unique, that clears the
		// entry.
		events.Remove (eventType);
	}

	public void RemoveListener<T> (string eventType, Callback<T> handler)
	{
		if (!events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;	
		}
		
		Messenger<T>.RemoveListener (eventType, handler);
		events.Remove (eventType);
	}

	public void RemoveListener<T, U> (string eventType, Callback<T, U> handler)
	{
		if (!events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;	
		}
		
		Messenger<T, U>.RemoveListener (eventType, handler);
		events.Remove (eventType);
	}

	public void RemoveListener<T, U, V> (string eventType, Callback<T, U, V> handler)
	{
		if (!events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;	
		}
		Messenger<T, U, V>.RemoveListener (eventType, handler);
		events.Remove (eventType);
	}

	public void RemoveListener<T, U, V, K> (string eventType, Callback<T, U, V, K> handler)
	{
		if (!events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;	
		}
		Messenger<T, U, V, K>.RemoveListener (eventType, handler);
		events.Remove (eventType);
	}
	
	public void RemoveListener<T, U, V, K, Z> (string eventType, Callback<T, U, V, K, Z> handler)
	{
		if (!events.Contains (eventType)) {
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;	
		}
		Messenger<T, U, V, K, Z>.RemoveListener (eventType, handler);
		events.Remove (eventType);
	}

	/// <summary>
	/// Release runs first, so listeners removed there are gone before CheckEvents looks.
	/// </summary>
	void OnDestroy() {
		Release ();
		CheckEvents ();
	}
	
	/// <summary>
	/// 检查是否event已经被全部移除
	/// </summary>
	public void CheckEvents()
	{
		// Leftovers are only logged, never thrown: the component's type name brackets the listed
		// event names.
		if (events.Count > 0) {
			Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
			
			foreach(var str in events)
			{
				Debug.Log(str);		
			}
			Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
		}
	}
	
}
