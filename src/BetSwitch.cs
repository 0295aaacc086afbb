/*
 * Tracks which of five fixed chip amounts is the current bet and repaints the chip buttons to
 * match. UpdateChip chooses a level from the player's money only until the player first clicks a
 * chip. After OnBetButtonClicked, the clicked level stays in place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BetSwitch : MonoBehaviour {
	public List<Button> ChipButtons;
	public Sprite NormalButtonSprite;
	public Sprite SelectedButtonSprite;
	public Sprite DisableButtonSprite;

	/// <summary>
	/// The level index, the chip buttons and this list share positions, so level 2 maps to 100000.
	/// </summary>
	private List<int> BetChip = new List<int>{1000,10000,100000,500000,1000000};
	private int _currentLevel = 0;

	public int CurrentBetLevelMoney
	{
		get
		{
			return BetChip [this._currentLevel];
		}
	}

  private bool IsPlayerSwitchAlready = false;

  public void UpdateChip(long selfMoney)
  {
      if (!IsPlayerSwitchAlready)
      {
          this._currentLevel = 0;
          for (int i = this.BetChip.Count - 1; i >= 0; i--)
          {
              if (this.BetChip[i] <= selfMoney)
              {
                  _currentLevel = i;
              }
          }

      }
  }
    public void OnBetButtonClicked(int id) {
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		IsPlayerSwitchAlready = true;
		this._currentLevel = id;
		for (int i = 0; i < ChipButtons.Count; i++) {
			ChipButtons[i].GetComponent<Image>().sprite = i == id ? SelectedButtonSprite : NormalButtonSprite;
		}
	}
}
