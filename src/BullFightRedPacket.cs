/*
 * Lets the player pick one of several red-packet amounts and send it. SetData fills the amount
 * labels and the player's gold, and tapping an amount highlights its button. OK closes the dialog
 * and then asks BullFight.Instance to create a packet with the chosen amount.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BullFightRedPacket : MonoBehaviour
{
    public List<Button> AmountButtons;
    public Text SelfMoney;
    public List<Text> AmmountText;
    public Sprite NormalSprite;
    public Sprite HighlightSprite;
    private List<long> Ammount;
    private int _selectedIndex;

    public void SetData(List<long> ammount, long selfGold)
    {
        // AmmountText needs at least as many entries as ammount. The list reference itself is
        // kept, not copied.
        for (var i = 0; i < ammount.Count; i++)
        {
            AmmountText[i].text = Utility.ConvertNumber2String(ammount[i]);
        }
        Ammount = ammount;
        SelfMoney.text = Utility.ConvertNumber2String(selfGold);
    }

    public void OnCloseButtonClicked()
    {
        BullFightFactory.Instance.DeSpwan(transform);
    }

    public int SelectedIndex
    {
        get { return _selectedIndex; }
        set
        {
            _selectedIndex = value;
            foreach (var sprite in AmountButtons)
            {
                sprite.GetComponent<Image>().sprite = NormalSprite;
            }
            AmountButtons[value].GetComponent<Image>().sprite = HighlightSprite;
        }
    }

    public void OnAmountButtonClicked(int index)
    {
        SelectedIndex = index;
    }

    public void OnOKButtonClicked()
    {
        OnCloseButtonClicked();
        // _selectedIndex is 0 until an amount is tapped, so pressing OK without a tap sends the
        // first amount.
        BullFight.Instance.CreateBullFightRedPacket(Ammount[_selectedIndex]);
        Utility.ReportPlayerBehaviorNew(ReportPlayerBehaviour.OpenBullFightRedPacket, Global.Instance.PlayerInfo);
        
    }
    
    private static readonly long WAN = 10000;
    
    
}
