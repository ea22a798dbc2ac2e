/*
 * Keeps the single Player record and mirrors it to PlayerPrefs. On wake it loads the record, or
 * creates and saves defaults when no PlayerId key exists. Loading and saving both walk Player's
 * public properties by reflection.
 */
using UnityEngine;
using System.Reflection;

public class PlayerInfo : MonoSingleton<PlayerInfo> {

	public Player player = new Player();


	void Awake()
	{
		player = new Player();
		LoadPlayerData ();
	}

	public override void Release () { }

	private void LoadPlayerData(){

		player = new Player ();

		if (!PlayerPrefs.HasKey ("PlayerId")) {
			NewData ();
			return;
		}

		// Each property's type is judged from a fresh Player's value. Strings use GetString and
		// ints GetInt; a property whose value is null or of another type is skipped.
		PropertyInfo[] propetyInfos = typeof(Player).GetProperties();
		
		foreach( PropertyInfo p  in propetyInfos){
			var value = p.GetValue (player, null);
			if(value is string){
				p.SetValue(player,PlayerPrefs.GetString(p.Name), null);
			}else if(value is int){
				p.SetValue(player, PlayerPrefs.GetInt(p.Name), null);
			}
		}
	}

	public void SaveData(){
		PropertyInfo[] propetyInfos = typeof(Player).GetProperties();

		foreach( PropertyInfo p  in propetyInfos){
			var value = p.GetValue(player ,null);
			if(value is string){
				PlayerPrefs.SetString(p.Name, (string)value); 
			}else if(value is int){
				PlayerPrefs.SetInt(p.Name, (int)value);
			}
		}

		PlayerPrefs.Save ();
	}

	public void NewData(){

		player = new Player();
		player.Gold = 1000;
		player.Diamond = 10;
		player.FinishTutorial = 0;
		player.PlayerId = SystemInfo.deviceUniqueIdentifier;
		player.GameTime = 0;
		// Empty rather than null, so SaveData's string check writes it.
		player.LastShareDate = string.Empty;
		player.ShareTime = 0;

		SaveData ();
	}



	public UnitProperyBase GetCurrentProperty (UnitNames unitName)
	{
		// Unknown unit names fall back to level 1.
		int curlevel = 1;

		switch (unitName) {
		case UnitNames.DrillHead:
			curlevel = inst.player.DrillLevel;
			break;
		case UnitNames.Engine:
			curlevel = inst.player.EngineLevel;
			break;
		case UnitNames.Fridge:
			curlevel = inst.player.FridgeLevel;
			break;
		case UnitNames.Laser:
			curlevel = inst.player.LaserLevel;
			break;
		}

		return MonoSingleton<LoadData>.inst.GetUnitProperty (unitName, curlevel);
	}

}
