/*
 * Drives the main menu's unit upgrade screen. MainPanel creates a MainContext, binds it to the
 * NGUI view, and fills its UnitItemList with five item contexts for the selected unit type. A unit
 * type is picked either by a toggle turning on or by a "RefreshUnitGrid" message. Both paths run
 * RefreshGrid, which refills the list, sets the header sprite and back image, and one frame later
 * centres the grid on the cell for the player's current level of that unit. MainContext also
 * passes the play and leaderboard clicks to the level loader and page controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZData;

	public class MainContext : Context
	{
        /// <summary>
        /// Reused across unit switches: while it holds five entries, GetUnitItemList refills the
        /// existing contexts in place instead of replacing them.
        /// </summary>
        readonly Collection<UnitItemContext> _privateUnitItemList = new Collection<UnitItemContext>();
		public Collection<UnitItemContext> UnitItemList
		{
		    get { return _privateUnitItemList; }
		}
		
		readonly Property<string> _privateCurrentUnitSpriteNameProperty = new Property<string>();
		public Property<string> CurrentUnitSpriteNameProperty
		{
		    get { return _privateCurrentUnitSpriteNameProperty; }
		}
		public string CurrentUnitSpriteName
		{
		    get { return this.CurrentUnitSpriteNameProperty.GetValue(); }
		    set { this.CurrentUnitSpriteNameProperty.SetValue(value); }
		}

        readonly Property<string> _privateCurrentUnitBackNameProperty = new Property<string>();
        public Property<string> CurrentUnitBackNameProperty
        {
            get { return _privateCurrentUnitBackNameProperty; }
        }
        public string CurrentUnitBackName
        {
            get { return this.CurrentUnitBackNameProperty.GetValue(); }
            set { this.CurrentUnitBackNameProperty.SetValue(value); }
        }

        readonly Property<bool> _privateVisibleUnitBackProperty = new Property<bool>();
        public Property<bool> VisibleUnitBackProperty
        {
            get { return _privateVisibleUnitBackProperty; }
        }
        public bool VisibleUnitBack
        {
            get { return this.VisibleUnitBackProperty.GetValue(); }
            set { this.VisibleUnitBackProperty.SetValue(value); }
        }

        readonly Property<Vector3> _privateShowSpriteScaleProperty = new Property<Vector3>();
        public Property<Vector3> ShowSpriteScaleProperty
        {
            get { return _privateShowSpriteScaleProperty; }
        }
        public Vector3 ShowSpriteScale
        {
            get { return this.ShowSpriteScaleProperty.GetValue(); }
            set { this.ShowSpriteScaleProperty.SetValue(value); }
        }

        public void OnClick_Play()
        {
            LoadLevel.inst.LoadLevelTo("Level4");
        }

        public void ClickLeaderBoard()
        {
            PageControl.inst.BringLeaderboardSelectPanel(true);
        }

	}
	
	public class MainPanel : MonoBehaviour
	{
		public NguiRootContext View;
		/// <summary>
		/// Replaced in Awake by a new MainContext, so any value assigned in the inspector is
		/// discarded.
		/// </summary>
		public MainContext Context;
        public UIGrid unitGrid;
        private UICenterOnChild uiCenterOnChild;
        /// <summary>
        /// Start switches on the first toggle. Each toggle's object name must be "btn_" followed by
        /// a UnitNames member, because OnToggleChange parses it.
        /// </summary>
        public UIToggle[] toggles;

        UnitNames currentUnit = UnitNames.Laser;
        private int i;

        private void Awake()
		{
		    Context = new MainContext();
		    View.SetContext(Context);

            uiCenterOnChild = unitGrid.GetComponent<UICenterOnChild>();

            // Lets EquipItem on a unit item trigger RefreshGrid. The removal in OnDestroy stops a
            // destroyed panel from still being called.
            Messenger<UnitNames>.AddListener("RefreshUnitGrid", RefreshGrid);
		}

        void OnDestroy()
        {
            Messenger<UnitNames>.RemoveListener("RefreshUnitGrid", RefreshGrid);
        }

        private IEnumerator Start()
        {
            Context.ShowSpriteScale = new Vector3(0.7f, 0.7f, 1f);
            // Centering is off for the first frame and is switched back on only after the first
            // toggle has been turned on a frame later.
            uiCenterOnChild.enabled = false;
            yield return null;
            toggles[0].value = true;
            uiCenterOnChild.enabled = true;
        }
        void Update()
        {
        }

        public void OnToggleChange()
        {
            // Only the toggle that becomes checked is handled, not one being unchecked.
            if (UIToggle.current.value)
            {
                string unitname = UIToggle.current.name.Replace("btn_",string.Empty);
                // Example: a toggle named "btn_Engine" becomes "Engine" and parses to
                // UnitNames.Engine. A name that matches no member makes Enum.Parse throw.
                UnitNames currentUnit = (UnitNames)System.Enum.Parse(typeof(UnitNames),unitname);
                RefreshGrid(currentUnit);
            }
        }

        private void RefreshGrid(UnitNames unitName)
        {
            GetUnitItemList(unitName);
            var childList = unitGrid.GetChildList();
            unitGrid.Reposition();

            // Stays 1 (the first cell) for any unit type the switch does not handle. Otherwise it
            // is the player's stored level, which must be between 1 and the number of grid
            // children.
            int index = 1;
            var current = PlayerInfo.inst.GetCurrentProperty(unitName);
            Context.CurrentUnitSpriteName = current.spriteName;
            // Reset here and set back to true only for Engine and Laser, which also supply their
            // back sprite names. DrillHead and Fridge leave the earlier back name in place but
            // hidden.
            Context.VisibleUnitBack = false;
            
            switch (unitName)
            {
                case UnitNames.DrillHead:
                    index = PlayerInfo.inst.player.DrillLevel;
                    break;
                case UnitNames.Engine:
                    index = PlayerInfo.inst.player.EngineLevel;
                    Context.CurrentUnitBackName = "yinqing_back";
                    Context.VisibleUnitBack = true;
                    break;
                case UnitNames.Fridge:
                    index = PlayerInfo.inst.player.FridgeLevel;
                    break;
                case UnitNames.Laser:
                    index = PlayerInfo.inst.player.LaserLevel;
                    Context.CurrentUnitBackName = "jiguang_back";
                    Context.VisibleUnitBack = true;
                    break;
            }
            // Levels are 1-based, so a LaserLevel of 3 centres childList[2], the third cell.
            StartCoroutine(CenterOnDelay(childList[index - 1]));
        }

        private IEnumerator CenterOnDelay(Transform target)
        {
            // Waits one frame after RefreshGrid's Reposition before centring on the target.
            yield return null;
            uiCenterOnChild.CenterOn(target);
        }

        private void GetUnitItemList(UnitNames unitName)
        {
            // Each unit type gets exactly five items. A list of any other size, including the
            // initial empty one, is cleared and rebuilt.
            int count = 5;
            if (Context.UnitItemList.Count != count)
            {
                Context.UnitItemList.Clear();
            }
            for (int i = 1; i <= count; i++)
            {
                // A null result is treated as a slot that has no context yet. A non-null one is
                // refilled in place.
                UnitItemContext context = Context.UnitItemList.GetItem(i - 1);
                bool mark = false;
                if (context == null)
                {
                    mark = true;
                }
                // Passed by ref so the assembler can supply a context when it was null. i is the
                // 1-based position of that cell.
                UnitItemAssembly.instance.GetUnitItem(unitName,i, ref context);

                if (mark)
                {
                    Context.UnitItemList.Add(context);
                }
            }
        }

	}
