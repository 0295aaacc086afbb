/*
 * Shows one dice history row: three die faces, their sum, and a name from Utility.GetDiceName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HistoryDiceItem : MonoBehaviour
{
    public List<Image> DiceImages;
    public Text NumText;
    public Text DetermineText;
    public List<Sprite> DiceSprites;

    public void SetData(List<int> dices)
    {
        
        // Anything but exactly three dice is ignored and leaves the row unchanged; each die value
        // indexes DiceSprites directly, and faces 2, 3 and 5 show a sum of 10.
        if (dices == null || dices.Count != 3)
        {
            return;
        }
        int Num = 0;
        for (int i = 0; i < dices.Count; i++)
        {
            int dice = dices[i];
            DiceImages[i].sprite = DiceSprites[dice];
            Num += dice;
        }
        NumText.text = Utility.ConvertNumber2String(Num);
        DetermineText.text = Utility.GetDiceName(dices);
    }
}
