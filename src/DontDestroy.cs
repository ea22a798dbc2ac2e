/*
 * Keeps this object alive across scene loads; caps frame rate at 30.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () {
		Application.targetFrameRate = 30;
	}
}
