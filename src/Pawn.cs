/*
 * Shows the player's gifts and sells a chosen number of one gift for gold. OnCreate publishes the
 * dialog as the static Instance, so PawnItem rows can reach it, and requests the gift list. The
 * list reply fills the scroller and shows the no-gift image when empty. A sell request goes out
 * through Sellgift. An error reply becomes a message box. A success reply updates the player's
 * money, reports the amount and requests the list again so counts refresh.
 */
using UnityEngine;
using EnhancedUI;
using SimpleJson;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine.UI;
using System;
public class Pawn : DialogBase
{

    public GameObject NoGiftImage; //没有礼物的时候，出现的NoGift图片
    public EnhancedScroller PawnList;

    /// <summary>
    /// Set in OnCreate and never cleared here, so it points to the last dialog created.
    /// </summary>
    public static Pawn Instance = null;

    const float ItemHeight = 119.0f;  //单个礼物的行高

    protected override void OnCreate()
    {
        Instance = this;

        GetPlayerGift();

        NoGiftImage.SetActive(false);
    }

    protected override void OnDispose()
    {
        
    }

    protected override void onGetPlayerGift(JsonObject json)
    {
        // Reads the gifts array from the reply. An empty array shows the no-gift image over an
        // empty list.
        List<S_PawnItem> list = JsonConvert.DeserializeObject<List<S_PawnItem>>(json["gifts"].ToString());

        NoGiftImage.SetActive(list.Count == 0);
        PawnList.Refresh(Utility.ToObjects<S_PawnItem>(list), ItemHeight);
    }
    public void PawnGift(S_PawnItem item,int count)
    {
        // A row without data sends no sell request.
        if (item == null)
        {
            return;
        }
        Sellgift(item.id, count);
    }
    protected override void SellgiftCallBack(JsonObject json)
    {
        S_CallBackPacketHeader reply = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (reply.error)
        {
            string alert = null;
            switch (reply.code)
            {
                case (int)ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    alert = Word.YOU_CAN_NOT_DO_THIS_YET;
                    break;
                case (int)ServerErrorCode.TARGET_COUNT_TOO_LESS:
                    alert = Word.TARGET_COUNT_TOO_LESS;
                    break;
                default:
                    alert = string.Format(Word.UNKNOWN_ERROR,reply.code);
                    break;
            }
            MessageBox.ShowDialog(alert, MessageBox.StyleEnum.OK, null);
        }
    }
    protected override void onSellGifts(JsonObject json)
    {
        // modify is shown in the success message and money replaces the player's balance.
        long modify = System.Convert.ToInt64(json["modify"].ToString());
        long money = System.Convert.ToInt64(json["money"].ToString());

        Global.Instance.PlayerInfo.money = money;
        // Raised after the money is set, so listeners read the new balance.
        Global.Instance.OnPlayerInfoChanged();

        MessageBox.ShowDialog(string.Format(Word.SellGiftSuccess, modify), MessageBox.StyleEnum.OK, null);

        //刷新礼物列表
        GetPlayerGift(); 
    }
}
