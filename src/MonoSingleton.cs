using UnityEngine;

//Unity 单例
public abstract class MonoSingleton<T> : MyBehaviour where T : MonoSingleton<T> {

	
	/// <summary>
	/// One instance per concrete T; the accessor finds one in the scene or creates a temporary
	/// GameObject if none exists.
	/// </summary>
	private static T _Instance;

	public static T inst
	{
		get{ 
			if( _Instance == null )
			{
				_Instance = FindObjectOfType(typeof(T)) as T;
				
				if( _Instance == null )
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString() + ", a temporary one is created.");					
					_Instance =  new GameObject("A Temp Instance of " + typeof(T).ToString(),typeof(T)).GetComponent<T>();
					if( _Instance == null )
					{
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
					}
				}
			}
			return _Instance;
		}
	}


	public static bool Exist(){

		return _Instance != null;

	}

	
	void Awake()
	{
		// The first Awake wins; a later duplicate does not replace the stored instance.
		if(null == _Instance)
		{
			_Instance = this as T;
			
		}
	}
	
	void OnDestroy()
	{
		if(null == _Instance)
		{
			_Instance = this as T;
		}
		// Releases the destroyed component; the shared instance is cleared only when it is the one
		// destroyed, so a destroyed duplicate leaves the live instance working.
		Release();
		CheckEvents ();
		if(_Instance == this)
		{
			_Instance = null;
		}
	}	

}
