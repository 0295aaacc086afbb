/*
 * Fills one history row from a HistoryInfo passed as object, writing reward name, bet, win score,
 * real money, current money and time.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;

public class FruitHistoryItem : ListItemBase
{
    public Text Name;
    public Text Bet;
    public Text AllScore;
    public Text RealWin;
    public Text SelfMoney;
    public Text CurTime;

    public override void SetData(object objectData)
    {
        HistoryInfo item = objectData as HistoryInfo;

        Name.text = item.rewardName;
        // Numbers use plain ToString here, unlike the Utility formatting in other rows.
        Bet.text = item.betMoney.ToString();
        AllScore.text = item.winScore.ToString();
        RealWin.text = item.realmoney.ToString();
        SelfMoney.text = item.curmoney.ToString();
        CurTime.text = item.time;
    }
}
