/*
 * Exit confirmation dialog: on creation it requests lucky-draw info, and the reply picks the
 * notice text. The two buttons call IsExitGame to quit or cancel, and each choice reports its own
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatchFishExit : DialogBase
{
    private S_LuckDrawInfo _pageInfo;

    public Text Notice;

    protected override void OnCreate()
    {
        GetLuckyDrawInfo();
    }
    
    protected override void onGetLuckDraw(SimpleJson.JsonObject json)
    {      
        Debug.Log(json.ToString());        
        _pageInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<S_LuckDrawInfo>(json.ToString());      
        // A count of 5 or more shows UnGetRewardFishExit; for example, count 5 shows that text and
        // count 4 shows QueryQuite.
        Notice.text = _pageInfo.count >= 5 ? Word.UnGetRewardFishExit : Word.QueryQuite;
    }

    protected override void OnDispose()
    {
    }

    /// <summary>
    /// Values other than 0 and 1 do nothing.
    /// </summary>
    public void IsExitGame(int type)
    {
        if (type == 0)
        {            
            GameControler.Instance.Quit(true);          
            GameControler.Instance.OnReporterAllFishEvent((int)CoinEventType.ExitClick);
        }
        else if (type == 1)
        {
            Close();
            GameControler.Instance.OnReporterAllFishEvent((int)CoinEventType.ExitCancel);
        }
    }

}
