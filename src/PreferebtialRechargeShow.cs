/*
 * Content panel for the discount recharge list. Show reads "tradeList" into items, gives each the
 * purchase handler and its position in the list, and reloads the scroller with 128-unit rows;
 * Clean empties the scroller.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 优惠充值
/// </summary>
public class PreferebtialRechargeShow : MonoBehaviour, ContentInfo
{
    public EnhancedScroller ListView;
    float Height = 128f;
    public void Show(JsonObject json, GenericDelegate<S_TradeItem> handle)
    {
        var list = JsonConvert.DeserializeObject<List<S_DiscountPayArrayItem>>(json["tradeList"].ToString());
        for(var i = 0; i< list.Count; i++)
        {
            list[i].Handle = handle;
            // Each item gets its own index, starting at 0, from its position in the server list.
            list[i].index = i;
        }
        ListView.Reload(list.ToObjects(), Height);
    }

    public void Clean()
    {
        ListView.Reset();
    }


}
