/*
 * Dialog that requests the lottery rank when created. The base class passes the reply to
 * onGetEveryColorRank, which loads the rank array into the scroller. Closing returns the dialog to
 * the LotteryDialog pool.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using Newtonsoft.Json;
using EnhancedUI;


public class LotteryRankList : DialogBase
{

	public EnhancedScroller ListBox;

    protected override void OnCreate()
	{
		GetLotteryRank();
	}

    public override void Close()
	{
		LotteryDialog.Instance.DeSpwan(transform);
	}

	protected override void OnDispose()
    {
	}

	protected override void onGetEveryColorRank(SimpleJson.JsonObject json)
    {
        // The rank field is turned back into JSON text so Newtonsoft can parse it into the typed
        // list.
        string jsonData = json["rank"].ToString();
        List<S_LotteryRankItem> list = JsonConvert.DeserializeObject<List<S_LotteryRankItem>>(jsonData);

        ListBox.Reload(Utility.ToObjects(list), 90f, 0f);
	}
}
