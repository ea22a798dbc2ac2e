/*
 * Holds the bound state for the currency header and the "not enough money" dialog. PlayerInfoPanel
 * copies the player's gold and diamonds into its PlayerInfoConext every frame, and GotoIAP opens
 * the purchase panel. NoMoneyPanel.BringIn chooses which buttons the dialog shows, builds its
 * localized hint, and asks the page controller to show it. The dialog's Cancel and Buy clicks
 * close it, and Buy then opens the purchase panel.
 */
using UnityEngine;
using EZData;

	public class PlayerInfoConext : Context
	{
		readonly Property<int> _privateGoldProperty = new Property<int>();
		public Property<int> GoldProperty
		{
		    get { return _privateGoldProperty; }
		}
		public int Gold
		{
		    get { return this.GoldProperty.GetValue(); }
		    set { this.GoldProperty.SetValue(value); }
		}
		
		readonly Property<int> _privateDiamondProperty = new Property<int>();
		public Property<int> DiamondProperty
		{
		    get { return _privateDiamondProperty; }
		}
		public int Diamond
		{
		    get { return this.DiamondProperty.GetValue(); }
		    set { this.DiamondProperty.SetValue(value); }
		}

        public void GotoIAP()
        {
            MonoSingleton<PageControl>.inst.BringIAPPanel(true);
        }
    }
	
	public class NoMoneyContext : Context
	{
		readonly Property<string> _privateNoMoneyHintProperty = new Property<string>();
		public Property<string> NoMoneyHintProperty
		{
		    get { return _privateNoMoneyHintProperty; }
		}
		public string NoMoneyHint
		{
		    get { return this.NoMoneyHintProperty.GetValue(); }
		    set { this.NoMoneyHintProperty.SetValue(value); }
		}
		
		/// <summary>
		/// BringIn sets this flag together with BtnBuy and BtnOK on each call, giving one of two
		/// layouts: Buy with Cancel, or OK alone.
		/// </summary>
		readonly Property<bool> _privateBtnCancelProperty = new Property<bool>();
		public Property<bool> BtnCancelProperty
		{
		    get { return _privateBtnCancelProperty; }
		}
		public bool BtnCancel
		{
		    get { return this.BtnCancelProperty.GetValue(); }
		    set { this.BtnCancelProperty.SetValue(value); }
		}
		
		readonly Property<bool> _privateBtnBuyProperty = new Property<bool>();
		public Property<bool> BtnBuyProperty
		{
		    get { return _privateBtnBuyProperty; }
		}
		public bool BtnBuy
		{
		    get { return this.BtnBuyProperty.GetValue(); }
		    set { this.BtnBuyProperty.SetValue(value); }
		}

        readonly Property<bool> _privateBtnOKProperty = new Property<bool>();
        public Property<bool> BtnOKProperty
        {
            get { return _privateBtnOKProperty; }
        }
        public bool BtnOK
        {
            get { return this.BtnOKProperty.GetValue(); }
            set { this.BtnOKProperty.SetValue(value); }
        }

        public void OnClick_Cancel()
        {
            MonoSingleton<PageControl>.inst.BringNoMoneyPanel(false);
        }

        public void OnClick_Buy()
        {
            // Closes this dialog before opening the purchase panel.
            MonoSingleton<PageControl>.inst.BringNoMoneyPanel(false);
            MonoSingleton<PageControl>.inst.BringIAPPanel(true);
        }
	}
	
	public class NoMoneyPanel : MonoSingleton<NoMoneyPanel>
	{
		public NguiRootContext View;
		public NoMoneyContext Context;

        private void Awake()
		{
		    Context = new NoMoneyContext();
		    View.SetContext(Context);
		}

        /// <summary>
        /// Sets the buttons and hint first, then shows the panel through the page controller.
        /// </summary>
        public void BringIn(bool isMainMenu,PriceType priceType)
        {
            // From the main menu the player can cancel or go buy currency. Elsewhere only OK is
            // offered.
            if (isMainMenu)
            {
                Context.BtnBuy = true;
                Context.BtnCancel = true;
                Context.BtnOK  = false;
            }
            else
            {
                Context.BtnBuy = false;
                Context.BtnCancel = false;
                Context.BtnOK = true;
            }

            // The localized "NoMoneyHint" text gets the localized currency name as its argument.
            // That name is looked up with the PriceType member's own name as the key.
            Context.NoMoneyHint = LanguageManager.inst.GetValue("NoMoneyHint",
                new object[]
                {LanguageManager.inst.GetValue(priceType.ToString())});
            PageControl.inst.BringNoMoneyPanel(true);
        }

        public override void Release()
        {
            
        }
    }

	/// <summary>
	/// The currency header: keeps its context's Gold and Diamond equal to the player's.
	/// </summary>
	public class PlayerInfoPanel : MonoBehaviour
	{
		public NguiRootContext View;
		public PlayerInfoConext Context;

        private void Awake()
		{
		    // Created here, replacing any inspector value, before it is bound to the view.
		    Context = new PlayerInfoConext();
		    View.SetContext(Context);
		}

        /// <summary>
        /// Polled every frame instead of notified on change, so a change to the player's totals
        /// shows on the next frame.
        /// </summary>
        void Update()
        {
            Context.Gold = PlayerInfo.inst.player.Gold;
            Context.Diamond = PlayerInfo.inst.player.Diamond;
        }
    }
