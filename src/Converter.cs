/*
 * Exchange dialog that trades tickets for items. OnCreate requests the exchange config and reports
 * a join-exchange behavior event. onGetExchangeConfig then shows the ticket count and builds one
 * ConverterItem per configured entry under ItemsContainer. A click on an item goes through
 * OnClickItem, which checks the displayed ticket count and phone authentication. It then either
 * opens a ConvertPhone popup for phone red-bag items or calls Exchange directly. Exchange shows
 * the loading indicator and sends the request; onExchangeItem or ExChangeItemCallBack hides it and
 * either applies the result or shows an error.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Converter : DialogBase
{
    public Text TicketCountText;

    public GameObject ConverterItemPrefab;

    public Transform ItemsContainer;

    /// <summary>
    /// Holds the last exchange config received; it is set only in onGetExchangeConfig.
    /// </summary>
    S_ExchangeConfig _config;

    protected override void OnCreate()
    {
        GetExchangeConfig();
        Utility.ReportPlayerBehavior((int)ClientBehaviorDefine.CBD_JOINEXCHANGE, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnDispose()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same while the loop
        // runs and every child is visited by index.
        for (int i = 0; i < ItemsContainer.childCount; i++)
        {
            GameObject.Destroy(ItemsContainer.GetChild(i).gameObject);
        }
        TicketCountText.text = string.Empty;
    }

    public void OnClickPhoneTaxButton()
    {
    }

    public void OnClickGoldButton()
    {
    }

    public void OnClickDiamondButton()
    {
    }

    public void OnCloseButtonClosed()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
    }


    protected override void onGetExchangeConfig(JsonObject json)
    {
        Debug.Log(json);
        Loading.Hidden();
        _config = JsonConvert.DeserializeObject<S_ExchangeConfig>(json.ToString());
        TicketCountText.text = Utility.ConvertTelephoneFare2String(_config.ticketCount);
        foreach (var o in _config.exchange)
        {
            // SetParent with worldPositionStays false keeps the prefab's local layout values under
            // the container.
            GameObject _itemGO = GameObject.Instantiate(ConverterItemPrefab);
            _itemGO.GetComponent<ConverterItem>().SetData(o);
            _itemGO.transform.SetParent(ItemsContainer, false);

        }
    }

    public void Exchange(int id, string phoneNum)
    {
        Loading.Show(false);
        ExChangeItem(id, phoneNum);
    }

    protected override void onExchangeItem(JsonObject json)
    {
        Loading.Hidden();
        S_ExchangeResult _result = JsonConvert.DeserializeObject<S_ExchangeResult>(json.ToString());
        // update player info
        Global.Instance.PlayerInfo.money = _result.money;
        // Money, jewel and bag are all replaced before the two change events fire, so listeners
        // see the new values.
        Global.Instance.PlayerInfo.jewel = _result.jewel;
        Global.Instance.BagInfo = _result.bag;
        // player ticket count
        TicketCountText.text = Utility.ConvertTelephoneFare2String(_result.itemCount);
        Global.Instance.OnPlayerInfoChanged();
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(Word.ConvertSuccess, MessageBox.StyleEnum.OK);
    }

    public void OnClickItem(S_ExchangeConfigItem item)
    {
        // The affordability check parses the displayed text, so it depends on
        // ConvertTelephoneFare2String producing a plain integer string. For example, text 30 with
        // need 50 stops here.
        if (int.Parse(TicketCountText.text) < item.need)
        {
            MessageBox.ShowDialog(Word.TicketIsNotEnough, MessageBox.StyleEnum.OK, (isOk) =>
            {

            });
            return;
        }

        // Players without phone authentication are offered the RegisterAccount dialog, and the
        // exchange stops either way.
        if (Global.Instance.PlayerInfo.authPhone == false)
        {
            MessageBox.ShowDialog(Word.RealNamebeforeConvert, MessageBox.StyleEnum.OK, (isok) =>
            {
                if (isok)
                {
                    DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);
                }
            });
            return;
        }
        if (item.type == (int)ExchangeItemType.EIT_PHONE_RED_BAG)
        {

            // The popup comes from the first factory whose Instance exists, in this order, with
            // DialogFactory as the fallback. Its ConvertPhone component gets the item id, this
            // dialog and the item count as text.
            Transform popUp = null;
            if (BullFightFactory.Instance != null)
            {
                popUp = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.ConvertPhone);
            }
            else if (RBWarFactory.Instance != null)
            {
                popUp = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.ConvertPhone);
            }
            else if (LotteryDialog.Instance != null)
            {
                popUp = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.ConvertPhone);
            }
            else if (CenterWarFactory.Instance != null)
            {
                popUp = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.ConvertPhone);
            }
            else if (SlotMachineFactory.Instance != null)
            {
                 popUp = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.ConvertPhone);
            }
            else if(FriutMachineFactory.Instance != null)
            {
                popUp = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.ConvertPhone);
            }
            else
            {
                 popUp = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ConvertPhone);
            }
            popUp.GetComponent<ConvertPhone>().InitConvertPhone(item.id, this, item.count.ToString());
        }
        else
        {
            // Non-phone items are exchanged at once with an empty phone number.
            Exchange(item.id, string.Empty);
        }
    }

    protected override void ExChangeItemCallBack(JsonObject json)
    {
        S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        Loading.Hidden();
        if (_CBHeader.error)
        {
            // Unmatched codes fall through with this text, which includes the numeric code.
            string errortext = string.Format(Word.UNKNOWN_ERROR, _CBHeader.code);
            switch ((ServerErrorCode)_CBHeader.code)
            {
                case ServerErrorCode.PARAM_MISSING:
                    {
                        errortext = Word.FA_ERROR_PARAMSL;
                        break;
                    }
                case ServerErrorCode.WITH_OUT_OP_TARGET:
                    {
                        errortext = Word.WITH_OUT_OP_TARGET;
                        break;
                    }
                case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                    {
                        errortext = Word.TicketIsNotEnough;
                        break;
                    }
                case ServerErrorCode.FAIL:
                    {
                        errortext = Word.FAIL;
                        break;
                    }
                case ServerErrorCode.FA_ITEM_NOT_IN_BAG:
                    {
                        errortext = Word.FA_ITEM_NOT_IN_BAG;
                        break;
                    }
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errortext = _CBHeader.msg;
                    break;
            }
            MessageBox.ShowDialog(errortext, MessageBox.StyleEnum.OK);
        }
    }
}
