/*
 * Loads the game's static tables when the singleton wakes and serves lookups from them afterwards.
 * Awake fills fonts, the four unit tables, tile levels, tile sprite names, store items and depth
 * ratios from Resources. Most data is comma-separated text inside XML elements; the depth ratios
 * come from a JSON array. Unit and tile rows are kept in file order and later indexed by level
 * minus one, so files must list levels 1, 2, 3 in sequence. A malformed row, a missing asset or a
 * repeated dictionary key throws during Awake.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
public class LoadData : MonoSingleton<LoadData> {
	public bool isInit;

	/// <summary>
	/// Rows are grouped by tile name; list position i holds the row for level i+1 in file order.
	/// </summary>
	Dictionary<TileName,List<TileProperty>> tileDatas = new Dictionary<TileName,List<TileProperty>>();

	/// <summary>
	/// Sprite names per tile name; one is picked at random on each request.
	/// </summary>
	Dictionary<TileName,List<string>> tileSpriteName = new Dictionary<TileName,List<string>>();

	List<DrillProperty> drillDatas = new List<DrillProperty>();
	List<EngineProperty> engineDatas = new List<EngineProperty>();
	List<FridgeProperty> fridgeDatas = new List<FridgeProperty>();
	List<LaserProperty> laserDatas = new List<LaserProperty>();

	Dictionary<string,IAPItem> iapDatas = new Dictionary<string, IAPItem>();

	Dictionary<string,Font> fontDic = new Dictionary<string, Font>();

	Dictionary<int,float> goldRatioDic = new Dictionary<int, float>();

	void Awake () {
		// Empties the unit, tile, sprite and store tables before they are refilled.
		Clear ();
		LoadFonts ();
		LoadDrillData ();
		LoadTileData ();
		LoadTileSpriteNames ();
		LoadIAPDatas ();
		LoadGoldRatio ();
	}




	void Clear(){
		drillDatas.Clear ();
		engineDatas.Clear ();
		fridgeDatas.Clear ();
		laserDatas.Clear ();
		tileDatas.Clear ();
		tileSpriteName.Clear ();
		iapDatas.Clear ();
	}

	void LoadDrillData ()
	{

		TextAsset textasset = Resources.Load ("DataConfig/DrillData") as TextAsset;
		
		XmlDocument doc = new XmlDocument ();
		// A null resolver stops the document from fetching external DTDs or entities.
		doc.XmlResolver = null;
		doc.LoadXml (textasset.text);
		XmlElement node = doc.DocumentElement;
		
		
		// This is an absolute path, so the root element must be named Root. Each Data text is
		// code, level, damage, heat, price, sprite name, price type.
		XmlNodeList drillNodes = node.SelectNodes ("/Root/Drill/Data");
		foreach (XmlNode xn in drillNodes) {
			string dataStr = xn.InnerText;
			string[] datas = dataStr.Split (',');
			DrillProperty property = new DrillProperty ();
			property.code = datas [0];
			property.level = int.Parse (datas [1]);
			property.damage = int.Parse (datas [2]);
			property.heat = int.Parse (datas [3]);
			property.price = int.Parse (datas [4]);
			property.spriteName = datas [5];
			// The price type must match a PriceType member name exactly, or Enum.Parse throws.
			property.priceType = (PriceType)System.Enum.Parse (typeof(PriceType), datas [6]);

			// The parsed level field is stored, but list position decides which row
			// GetUnitProperty returns.
			drillDatas.Add (property);
		}


		//load engine
		XmlNodeList engineNodes = node.SelectNodes ("/Root/Engine/Data");
		foreach (XmlNode xn in engineNodes) {
			string dataStr = xn.InnerText;
			string[] datas = dataStr.Split (',');
			EngineProperty property = new EngineProperty ();
			property.code = datas [0];
			property.level = int.Parse (datas [1]);
			property.force = int.Parse (datas [2]);
			property.heat = int.Parse (datas [3]);
			property.price = int.Parse (datas [4]);
			property.spriteName = datas [5];
			property.priceType = (PriceType)System.Enum.Parse (typeof(PriceType), datas [6]);
			
			engineDatas.Add (property);
		}

		//load Fridge
		XmlNodeList fridgeNodes = node.SelectNodes ("/Root/Fridge/Data");
		foreach (XmlNode xn in fridgeNodes) {
			string dataStr = xn.InnerText;
			string[] datas = dataStr.Split (',');
			FridgeProperty property = new FridgeProperty ();
			property.code = datas [0];
			property.level = int.Parse (datas [1]);
			property.cold = int.Parse (datas [2]);
			// Fridge rows have six fields with no heat column, so price and later fields sit one
			// index earlier.
			property.price = int.Parse (datas [3]);
			property.spriteName = datas [4];
			property.priceType = (PriceType)System.Enum.Parse (typeof(PriceType), datas [5]);

			fridgeDatas.Add (property);
		}

		//load Laser
		XmlNodeList laserNodes = node.SelectNodes ("/Root/Laser/Data");
		foreach (XmlNode xn in laserNodes) {
			string dataStr = xn.InnerText;
			string[] datas = dataStr.Split (',');
			LaserProperty property = new LaserProperty ();
			property.code = datas [0];
			property.level = int.Parse (datas [1]);
			property.damage = int.Parse (datas [2]);
			property.heat = int.Parse (datas [3]);
			property.price = int.Parse (datas [4]);
			property.spriteName = datas [5];
			property.priceType = (PriceType)System.Enum.Parse (typeof(PriceType), datas [6]);
			
			laserDatas.Add (property);
		}
	}

	void LoadTileData ()
	{
		

		TextAsset textasset = Resources.Load ("DataConfig/TileData") as TextAsset;

		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml (textasset.text);
		XmlElement node = doc.DocumentElement;
		

		XmlNodeList tileNodes = node.SelectNodes ("/Root/Tile/Data");
		foreach (XmlNode xn in tileNodes) {
			string dataStr = xn.InnerText;
			string[] datas = dataStr.Split (',');
			string tileNameStr = datas [0];
			TileName tileName = (TileName)System.Enum.Parse (typeof(TileName), tileNameStr);
			TileProperty property = new TileProperty ();
			property.tileName = tileName;
			property.level = int.Parse (datas [1]);
			property.durable = int.Parse (datas [2]);

			// Rows for the same tile append to one list, so rows listed as levels 1 then 2 land at
			// indices 0 and 1.
			if (!tileDatas.ContainsKey (tileName)) {
				List<TileProperty> list = new List<TileProperty>();
				list.Add (property);
				tileDatas.Add (tileName, list);
			} else {
				tileDatas[tileName].Add (property);	
			}
		}
	}

	void LoadTileSpriteNames(){

		TextAsset textasset =  Resources.Load ("DataConfig/TileSpiteNames") as TextAsset;
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml (textasset.text);
		XmlElement node = doc.DocumentElement;


		// Each child element's name must be a TileName member, and its children's texts are the
		// sprite choices. A repeated element name throws on Add.
		foreach (XmlNode xn1 in node.ChildNodes) {
			TileName tileName = (TileName)System.Enum.Parse(typeof(TileName),xn1.Name);
			tileSpriteName.Add (tileName, new List<string> ());
			foreach(XmlNode xn2 in xn1.ChildNodes){
				tileSpriteName[tileName].Add(xn2.InnerText);
			}
		}
	}

	void LoadIAPDatas(){
		TextAsset textasset = Resources.Load ("DataConfig/IAPData") as TextAsset;
		
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml (textasset.text);
		XmlElement node = doc.DocumentElement;

		// Only the root's first child holds items. Each text is product id, alias, amount, price
		// type, price kept as text, and icon name, keyed by product id.
		foreach (XmlNode xn in node.FirstChild.ChildNodes) {
			string[] datas = xn.InnerText.Split(',');
			IAPItem iapitem = new IAPItem();
			iapitem.productIdentifier = datas[0];
			iapitem.alias = datas[1];
			iapitem.amount = int.Parse(datas[2]);
			iapitem.priceType =(PriceType)System.Enum.Parse (typeof(PriceType), datas[3]);
			iapitem.price = datas[4];
			iapitem.iconName = datas[5];

			iapDatas.Add(iapitem.productIdentifier, iapitem);

		}
	}


	void LoadFonts(){
		Font[] fonts = Resources.LoadAll<Font> ("Fonts");
		foreach (Font font in fonts) {
			// Fonts are keyed by their first font name; two fonts sharing it make Add throw.
			string fontname = font.fontNames[0];
			fontDic.Add(fontname, font);
		}
	}

	void LoadGoldRatio(){

		TextAsset textasset = Resources.Load ("DataConfig/GoldRatio") as TextAsset;
		// The asset is a JSON array of [depth, ratio] pairs; each value is turned back into text
		// before parsing.
		IList ratioList = MiniJSON.Json.Deserialize(textasset.ToString()) as IList;
		foreach(object obj in ratioList)
		{
			IList info = obj as IList;
			int depth = int.Parse(info[0].ToString());
			float ratio = float.Parse(info[1].ToString());
			goldRatioDic.Add(depth, ratio);
		}
	}
	
	public float GetGoldRatio(int depth){
		float ratio = 1f;
		if(depth >= 400 ){
			// Integer division makes the ratio step every 200 depth: 400 to 599 gives 1.2, 600
			// gives 1.4, and anything below 400 stays 1.
			ratio = 1f + (depth - 200) / 200 * 0.2f;
		}
		return ratio;
	}

	public Font GetFont(string name){
		if (fontDic.ContainsKey (name)) {
			return fontDic[name];		
		}
		return null;
	}

	public string GetTileSpriteName(TileName tileName){


		if (tileSpriteName.ContainsKey (tileName) && tileSpriteName [tileName].Count > 0) {
			// With int arguments Random.Range excludes the upper bound, so any index from 0 to
			// Count-1 can be chosen.
			string value = tileSpriteName [tileName] [Random.Range (0, tileSpriteName [tileName].Count)];
			return value;	
		} else {
			Debug.LogError("No Sprite Name!!");
			return null;

		}
	}

	public TileProperty GetTileProperty(int level,TileName tilename){
		// Level is 1-based. Level 0 or one past the list throws, and an unknown tile throws
		// KeyNotFoundException.
		return tileDatas[tilename][level - 1];
	}



	public UnitProperyBase GetUnitProperty (UnitNames unitName, int level)
	{
		UnitProperyBase property = null;
		// An unlisted unit name returns null; an out-of-range level throws from the list indexer.
		switch (unitName) {
		case UnitNames.DrillHead:
			property = drillDatas [level - 1];
			break;
		case UnitNames.Engine:
			property = engineDatas [level - 1];
			break;
		case UnitNames.Fridge:
			property = fridgeDatas [level - 1];
			break;
		case UnitNames.Laser:
			property = laserDatas [level - 1];
			break;
		}
		return property;
	}

	public IAPItem GetIAPItem(string productIdentifier){
		// An unknown product id throws KeyNotFoundException rather than returning null.
		return iapDatas[productIdentifier];
	}

	public override void Release ()
	{
		
	}
}
