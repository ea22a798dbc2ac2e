/*
 * Records a requested scene name in NextLevel, then always loads Level3.
 */
using UnityEngine;

public class LoadLevel : MonoSingleton<LoadLevel>
{
	
	public string NextLevel = string.Empty;
	
	public override void Release(){}
	
	public void LoadLevelTo(string level)
	{
		NextLevel = level;
		Application.LoadLevel("Level3");
	}


	
}
