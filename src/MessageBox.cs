/*
 * Implements the confirm step of a unit purchase. MessageBoxContext carries the bound hint text,
 * and its OK and Cancel handlers call the MessageBox singleton's Confirm and Close. InitMessageBox
 * either sends a player who cannot pay to NoMoneyPanel or stores the pending purchase and plays
 * the box in. Confirm then spends the stored price, applies the level, saves, and closes the box.
 */
using UnityEngine;
using EZData;

/// <summary>
/// Bound context for the purchase confirm box.
/// </summary>
public class MessageBoxContext : Context
{
    readonly Property<string> _privateHintProperty = new Property<string>();
    public Property<string> HintProperty
    {
        get { return _privateHintProperty; }
    }
    public string Hint
    {
        get { return this.HintProperty.GetValue(); }
        set { this.HintProperty.SetValue(value); }
    }

    public void OnClick_OK()
    {
        // The button handlers hold no state; they act on whatever InitMessageBox last stored.
        MonoSingleton<MessageBox>.inst.Confirm();
    }

    public void OnClick_Cancel()
    {
        MonoSingleton<MessageBox>.inst.Close();
    }
}

/// <summary>
/// Asks before a unit level is bought; a player who cannot pay gets the no-money dialog instead.
/// </summary>
public class MessageBox : MonoSingleton<MessageBox>
{
    public NguiRootContext View;
    public MessageBoxContext Context;
    public UIPlayTween boxTween;

    UnitNames unitName;
    int level;
    int price;
    PriceType priceType;

    void Awake()
    {
        Context = new MessageBoxContext();
        // Awake creates a fresh context and binds it to View, which the hint text then updates.
        View.SetContext(Context);
    }

    public void InitMessageBox(UnitNames unitName, int level, int price, PriceType priceType, bool canBuy)
    {
        if (!canBuy)
        {
            // This branch returns before storing anything, so the fields keep the previous
            // purchase.
            NoMoneyPanel.inst.BringIn(true, priceType);
            return;
        }
        this.unitName = unitName;
        this.level = level;
        this.price = price;
        this.priceType = priceType;
        // The hint uses the price and the localized name of the currency, for example "BuyHint"
        // with 500 and the text for "gold".
        Context.Hint = LanguageManager.inst.GetValue("BuyHint", price, LanguageManager.inst.GetValue(priceType.ToString()));
        boxTween.Play(true);
    }

    /// <summary>
    /// Spends the price, records the level as bought and equips it.
    /// </summary>
    public void Confirm()
    {
        Player player = PlayerInfo.inst.player;
        // Any price type other than gold is charged to Diamond. A 500 gold price on 1200 Gold
        // leaves 700. Confirm does not check the balance again; canBuy in InitMessageBox is the
        // only check.
        if (priceType == PriceType.gold)
        {
            player.Gold -= price;
        }
        else
        {
            player.Diamond -= price;
        }
        switch (unitName)
        {
            case UnitNames.DrillHead:
                // The equipped level and the bought level are both set to the purchased level. A
                // unit name outside these four cases changes no level, but the price is still
                // taken.
                player.DrillLevel = player.DrillBoughtLevel = level;
                break;
            case UnitNames.Engine:
                player.EngineLevel = player.EngineBoughtLevel = level;
                break;
            case UnitNames.Fridge:
                player.FridgeLevel = player.FridgeBoughtLevel = level;
                break;
            case UnitNames.Laser:
                player.LaserLevel = player.LaserBoughtLevel = level;
                break;
        }
        // The purchase is saved before the sound and the close, and the grid refresh is broadcast
        // last with the unit name.
        PlayerInfo.inst.SaveData();
        MonoSingleton<AudioManager>.inst.PlayCoin();
        Close();
        Messenger<UnitNames>.Broadcast("RefreshUnitGrid", unitName);
    }

    public void Close()
    {
        boxTween.Play(false);
    }

    public override void Release()
    {
    }
}
