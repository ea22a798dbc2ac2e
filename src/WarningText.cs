using UnityEngine;
using System.Collections;

public class WarningText : MonoBehaviour {

	UILabel label;

	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Alternates an isIn flag every second for as long as the coroutine runs; it never ends on its
	/// own.
	/// </summary>
	IEnumerator StartMove(){

		float needTime = 1f;

		float passTime = 0f;

		bool isIn = false;
		while (true) {
			if(passTime < needTime){
				passTime += Time.deltaTime;

				if(isIn){
				}


			}else{
				passTime =0f;
				isIn = !isIn;
			}
			yield return null;
		}

	}
}
