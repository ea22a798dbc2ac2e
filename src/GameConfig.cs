/*
 * On wake, asks the LoadLevel singleton to load Level2.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {


	void Awake () {
		MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level2");
	}

}
