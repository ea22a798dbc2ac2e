/*
 * Bindable data for one cell of the unit upgrade grid, plus the cell's Buy and Equip actions. The
 * plain fields unitName, level and priceType identify the cell and are not set anywhere in this
 * class. The Property-backed values feed the cell's widgets. BuyItem hands the cell's data to the
 * MessageBox singleton. EquipItem stores the cell's level as the player's level for that unit,
 * saves, and broadcasts "RefreshUnitGrid", so the main panel refills the grid and centres it on
 * the newly equipped level.
 */
using EZData;
using UnityEngine;

		public class UnitItemContext : EZData.Context
		{
            /// <summary>
            /// Not bindable. EquipItem switches on it to pick which player level to write.
            /// </summary>
            public UnitNames unitName;
            /// <summary>
            /// EquipItem writes this to the player's level for the unit, and RefreshGrid then
            /// centres grid cell level - 1, so level 1 is the first cell.
            /// </summary>
            public int level;
            /// <summary>
            /// The enum value that BuyItem passes on. Do not confuse it with the string property
            /// PriceType, whose name differs only in capitalisation.
            /// </summary>
            public PriceType priceType;

            readonly Property<int> _privateAttr1Property = new Property<int>();
			public Property<int> Attr1Property
			{
			    get { return _privateAttr1Property; }
			}
			public int Attr1
			{
			    get { return this.Attr1Property.GetValue(); }
			    set { this.Attr1Property.SetValue(value); }
			}

            readonly Property<int> _privateAttr2Property = new Property<int>();
			public Property<int> Attr2Property
			{
			    get { return _privateAttr2Property; }
			}
			public int Attr2
			{
			    get { return this.Attr2Property.GetValue(); }
			    set { this.Attr2Property.SetValue(value); }
			}

            /// <summary>
            /// ShowAttr2 and ShowAttricon2 are separate flags, so the second value and its icon are
            /// set independently.
            /// </summary>
            readonly Property<bool> _privateShowAttr2Property = new Property<bool>();
			public Property<bool> ShowAttr2Property
			{
			    get { return _privateShowAttr2Property; }
			}
			public bool ShowAttr2
			{
			    get { return this.ShowAttr2Property.GetValue(); }
			    set { this.ShowAttr2Property.SetValue(value); }
			}
			
			readonly Property<string> _privateAttrIcon1Property = new Property<string>();
			public Property<string> AttrIcon1Property
			{
			    get { return _privateAttrIcon1Property; }
			}
			public string AttrIcon1
			{
			    get { return this.AttrIcon1Property.GetValue(); }
			    set { this.AttrIcon1Property.SetValue(value); }
			}
			
			readonly Property<string> _privateAttrIcon2Property = new Property<string>();
			public Property<string> AttrIcon2Property
			{
			    get { return _privateAttrIcon2Property; }
			}
			public string AttrIcon2
			{
			    get { return this.AttrIcon2Property.GetValue(); }
			    set { this.AttrIcon2Property.SetValue(value); }
			}
			
			readonly Property<bool> _privateShowAttricon2Property = new Property<bool>();
			public Property<bool> ShowAttricon2Property
			{
			    get { return _privateShowAttricon2Property; }
			}
			public bool ShowAttricon2
			{
			    get { return this.ShowAttricon2Property.GetValue(); }
			    set { this.ShowAttricon2Property.SetValue(value); }
			}
			
			readonly Property<string> _privateUnitSpriteBackProperty = new Property<string>();
			public Property<string> UnitSpriteBackProperty
			{
			    get { return _privateUnitSpriteBackProperty; }
			}
			public string UnitSpriteBack
			{
			    get { return this.UnitSpriteBackProperty.GetValue(); }
			    set { this.UnitSpriteBackProperty.SetValue(value); }
			}
			
			readonly Property<string> _privateUnitSpriteProperty = new Property<string>();
			public Property<string> UnitSpriteProperty
			{
			    get { return _privateUnitSpriteProperty; }
			}
			public string UnitSprite
			{
			    get { return this.UnitSpriteProperty.GetValue(); }
			    set { this.UnitSpriteProperty.SetValue(value); }
			}

            readonly Property<bool> _privateShowUnitBackProperty = new Property<bool>();
			public Property<bool> ShowUnitBackProperty
			{
			    get { return _privateShowUnitBackProperty; }
			}
			public bool ShowUnitBack
			{
			    get { return this.ShowUnitBackProperty.GetValue(); }
			    set { this.ShowUnitBackProperty.SetValue(value); }
			}
			
			/// <summary>
			/// A string for display binding. BuyItem uses the priceType enum field, not this.
			/// </summary>
			readonly Property<string> _privatePriceTypeProperty = new Property<string>();
			public Property<string> PriceTypeProperty
			{
			    get { return _privatePriceTypeProperty; }
			}
			public string PriceType
			{
			    get { return this.PriceTypeProperty.GetValue(); }
			    set { this.PriceTypeProperty.SetValue(value); }
			}
			
			readonly Property<int> _privatePriceProperty = new Property<int>();
			public Property<int> PriceProperty
			{
			    get { return _privatePriceProperty; }
			}
			public int Price
			{
			    get { return this.PriceProperty.GetValue(); }
			    set { this.PriceProperty.SetValue(value); }
			}
			
			/// <summary>
			/// Passed to the message box by BuyItem together with the price. This class never
			/// computes it.
			/// </summary>
			readonly Property<bool> _privateCanBuyProperty = new Property<bool>();
			public Property<bool> CanBuyProperty
			{
			    get { return _privateCanBuyProperty; }
			}
			public bool CanBuy
			{
			    get { return this.CanBuyProperty.GetValue(); }
			    set { this.CanBuyProperty.SetValue(value); }
			}
			
			readonly Property<bool> _privateLockedProperty = new Property<bool>();
			public Property<bool> LockedProperty
			{
			    get { return _privateLockedProperty; }
			}
			public bool Locked
			{
			    get { return this.LockedProperty.GetValue(); }
			    set { this.LockedProperty.SetValue(value); }
			}
			
			/// <summary>
			/// Equipped and UnEquipeed are independent properties, and nothing here keeps them
			/// opposite.
			/// </summary>
			readonly Property<bool> _privateEquippedProperty = new Property<bool>();
			public Property<bool> EquippedProperty
			{
			    get { return _privateEquippedProperty; }
			}
			public bool Equipped
			{
			    get { return this.EquippedProperty.GetValue(); }
			    set { this.EquippedProperty.SetValue(value); }
			}
			
			readonly Property<bool> _privateUnEquipeedProperty = new Property<bool>();
			public Property<bool> UnEquipeedProperty
			{
			    get { return _privateUnEquipeedProperty; }
			}
			public bool UnEquipeed
			{
			    get { return this.UnEquipeedProperty.GetValue(); }
			    set { this.UnEquipeedProperty.SetValue(value); }
			}
			
			/// <summary>
			/// Hands the cell's unit, level, price, currency and CanBuy flag to the MessageBox
			/// singleton. No player data changes here.
			/// </summary>
			public void BuyItem()
            {
                MonoSingleton<MessageBox>.inst.InitMessageBox(unitName,level,Price,priceType,CanBuy);
            }
            
            public void EquipItem()
            {
                // A unit name outside these four cases changes no level, but the data is still
                // saved and the refresh still broadcast.
                switch (unitName)
                {
                    case UnitNames.DrillHead:
                        PlayerInfo.inst.player.DrillLevel = level;
                        break;
                    case UnitNames.Engine:
                        PlayerInfo.inst.player.EngineLevel = level;
                        break;
                    case UnitNames.Fridge:
                        PlayerInfo.inst.player.FridgeLevel = level;
                        break;
                    case UnitNames.Laser:
                        PlayerInfo.inst.player.LaserLevel = level;
                        break;
                }
                // Persists the new level. The broadcast below then makes MainPanel.RefreshGrid
                // read it back.
                PlayerInfo.inst.SaveData();
                // Example: equipping Laser at level 3 sets LaserLevel to 3, and RefreshGrid then
                // centres childList[2].
                Messenger<UnitNames>.Broadcast("RefreshUnitGrid", unitName);
            }
		}
