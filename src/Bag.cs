/*
 * Runs the bag dialog: it lists the player's items from the server, shows details and action
 * buttons for the selected item, and starts buy, sell, pawn, give and jump actions. A bag reply
 * rebuilds the item grid and reselects the remembered SelectedID, or the first item. Each BagItem
 * click calls SelectedChangeed, which shows buttons and sets NumberControl limits from the item's
 * type mask. Buy and sell replies write money, jewel and bag into Global and raise its change
 * events. The BagInfoChanged subscription made in OnCreate then fetches the bag again, so the list
 * redraws after each trade.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class Bag : DialogBase
{
    /// <summary>
    /// Set in Start so BagItem clicks can reach the open bag; a later bag dialog replaces it.
    /// </summary>
    public static Bag Instance = null;

    /// <summary>
    /// BagItem on the details side that mirrors the selected item; Clear blanks it by passing null.
    /// </summary>
    public GameObject BagItemSnapShort;

    public Text DescriptionText;

    public Text SellPriceText;

    public Text BuyPriceText;

    public Text NameText;

    public Text ProductNum;

    public Transform Layout = null;

    public GameObject LeftArea;

    public CountControl NumberControl;

    /// <summary>
    /// _selectedItem is the highlighted cell, while SelectedID keeps its id across grid rebuilds,
    /// because every bag reply destroys and recreates the cells; 0 means the first shown item gets
    /// selected.
    /// </summary>
    private BagItem _selectedItem;

    private int SelectedID;

    public GameObject BuyButton;
    public GameObject SellButton;
    public GameObject GiveButton;
    public GameObject PawnButton;
    public GameObject GoButton;

    public Text GoldDiamonText;

    private Transform _crazyLoading;

    /// <summary>
    /// Bit flags read from an item's typeMask. Several can be set at once, e.g. 0x6 is CanSell plus
    /// CanGive, and SelectedChangeed tests each one with a mask AND.
    /// </summary>
    [System.Flags]
    public enum TypeMaskEnum : int
    {
        CanBuy = 0x1,
        CanSell = 0x2,
        CanGive = 0x4,
        CanCompose = 0x8,
        CanPawn = 0x10,
    }

    private void Start()
    {
        Instance = this;
        // Records that the bag was opened, with the player's uid, VIP level, energy and level.
        Utility.ReportPlayerBehavior((int)UmengRecordTypeEnum.BagBtn, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    private void Update()
    {
    }


    protected override void  OnCreate()
    {
        // Blanks the details panel and hides it until an item is selected, then asks for the bag.
        Clear();
        GetBagInfo();    
        SelectedID = 0;
        // Removing with a new delegate in OnDispose works because delegates compare equal by
        // target and method; without that removal a disposed dialog would still receive bag
        // events.
        Global.Instance.BagInfoChanged += new GenericDelegate(OnBagInfoChanged);
        IsShowCrazyLoading = true;
    }

    protected override void OnDispose()
    {
        Clear();
        Global.Instance.BagInfoChanged -= new GenericDelegate(OnBagInfoChanged);
    }

    private void OnBagInfoChanged() {
        GetBagInfo();
    }

    #region button event handle part
    /// <summary>
    /// Opens the separate sell dialog in sell mode (false) for the selected item; its data is only
    /// passed when an item with data is selected.
    /// </summary>
    public void OnSellButtonClicked()
    {
        var instance = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.BagSellBuy);
        if (instance != null && _selectedItem!=null && _selectedItem.ItemData!=null)
        {
            instance.GetComponent<BagSellBuy>().SetData(_selectedItem.ItemData,false);  
        }
    }

    public void OnGiveButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Passes the count chosen in NumberControl as the starting amount; GiveProp clamps it to
        // what the item holds.
        var instance = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GiveProp);
        GiveProp package = instance.GetComponent<GiveProp>();
        if (package != null && _selectedItem != null && _selectedItem.ItemData!=null)
        {
            package.SetData(_selectedItem.ItemData, NumberControl.CurrentCount);
        }
    }

    /// <summary>
    /// Sends a buy for the selected item with the chosen count; if the config maps this item id to
    /// an event id, it also reports that event.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        BuyItems(_selectedItem.ItemData.id, NumberControl.CurrentCount);
        if (ConfigManager.GameConfig.BagEventIDMap.ContainsKey(_selectedItem.ItemData.id))
        {
            Utility.ReportPlayerBehaviorNew((int)ConfigManager.GameConfig.BagEventIDMap[_selectedItem.ItemData.id], Global.Instance.PlayerInfo);
        }
    }

    /// <summary>
    /// Handles a buy reply: copies jewel and money into PlayerInfo and replaces the bag, raising
    /// both change events; the bag event reaches OnBagInfoChanged and triggers a fresh GetBagInfo.
    /// </summary>
    protected override void onBuyItems(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_BuyItem buyitem = JsonConvert.DeserializeObject<S_BuyItem>(json.ToString());
        Global.Instance.PlayerInfo.jewel = buyitem.jewel;
        Global.Instance.PlayerInfo.money = buyitem.money;
        Global.Instance.OnPlayerInfoChanged();
        Global.Instance.BagInfo = buyitem.bag;
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(Word.PropBuyResult, MessageBox.StyleEnum.OK, null);
    }

    /// <summary>
    /// Pawning sells directly with the chosen count, without the dialog that OnSellButtonClicked
    /// opens.
    /// </summary>
    public void OnPawnButtonClicked()
    {
        SellItems(_selectedItem.ItemData.id, NumberControl.CurrentCount);
    }

    /// <summary>
    /// Only money changes on a sale; the reply's modify value is formatted into the result message.
    /// </summary>
    protected override void onSellItems(JsonObject json)
    {
        S_SellItem sellitem = JsonConvert.DeserializeObject<S_SellItem>(json.ToString());
        Global.Instance.PlayerInfo.money = sellitem.money;
        Global.Instance.OnPlayerInfoChanged();
        Global.Instance.BagInfo = sellitem.bag;
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(string.Format(Word.PropSellResult, sellitem.modify), MessageBox.StyleEnum.OK, null);
    }

    /// <summary>
    /// Only error replies show anything: the code picks a localized text, the server's own msg for
    /// CODE_APP_SERVER_ERROR_MSG, or the raw code inside the unknown-error text.
    /// </summary>
    protected override void SellgiftCallBack(JsonObject json)
    {
        S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (header.error)
        {
            string message = null;
            switch ((ServerErrorCode)header.code)
            {
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    message = Word.YOU_CAN_NOT_DO_THIS_YET;
                    break;
                case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                    message = Word.TARGET_COUNT_TOO_LESS;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    message = header.msg;
                    break;
                default:
                    message = string.Format(Word.UNKNOWN_ERROR, header.code);
                    break;
            }

            MessageBox.ShowDialog(message,
                MessageBox.StyleEnum.OK,
                null);
        }
    }

    /// <summary>
    /// Rebuilds the grid from json["bag"].
    /// </summary>
    protected override void onGetPlayerBag(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_BagItem> bags = JsonConvert.DeserializeObject<List<S_BagItem>>(json["bag"].ToString());
        bool isFirst = true;
        // Destroy only takes effect at the end of the frame, so childCount stays the same while
        // this loop runs and every old cell is reached.
        for (int i = 0; i < Layout.childCount; i++)
        {
            Destroy(Layout.GetChild(i).gameObject);
        }
        foreach (var item in bags)
        {
            // Items with id 232 or 150 get no cell.
            if (item.id == 232 || item.id == 150)
            {
                continue;
            }
            GameObject go = Instantiate(ResourcesManager.BagItemPrefab);
            go.GetComponent<BagItem>().SetData(item);
            go.transform.SetParent(Layout, false);
            // With no remembered id, the first shown item is selected once; otherwise the cell
            // whose id matches SelectedID is selected, so a refresh after a trade keeps the same
            // item open.
            if (isFirst &&SelectedID==0)
            {
                go.GetComponent<BagItem>().OnClicked();
                isFirst = false;
            }
            if (SelectedID!=0 && item.id == SelectedID)
            {
                go.GetComponent<BagItem>().OnClicked();
            }
        }
        // Hides the loading indicator switched on in OnCreate.
        IsShowCrazyLoading = false;
    }


    /// <summary>
    /// Destroys all cells, detaches them so the grid is empty at once rather than at frame end, and
    /// ends the open animation.
    /// </summary>
    private void Dispose()
    {
        base.Dispose();
        for (int i = 0; i < Layout.childCount; i++)
        {
            Destroy(Layout.GetChild(i).gameObject);
        }
        Layout.DetachChildren();
        base.GetComponent<DialogOpenAnimation>().End();        
    }

    #endregion

    /// <summary>
    /// Builds a price prefix, then "name:des". Gold takes precedence over jewel: gold 1500 with
    /// jewel 20 gives the BagGoldPrice text with ConvertNumber2String(1500); with both at 0 there
    /// is no prefix.
    /// </summary>
    private string GetDescription(S_BagItem item)
    {
        string legal = string.Empty;
        if (item.gold > 0)
        {
            legal = string.Format(Word.BagGoldPrice, Utility.ConvertNumber2String(item.gold));
        }
        else if (item.jewel > 0)
        {
            legal = string.Format(Word.BagDiamondPrice, Utility.ConvertNumber2String(item.jewel));
        }

        string description = string.Format("{0}:{1}", item.name, item.des);

        return legal + description;
    }

    /// <summary>
    /// Moves the highlight to the clicked cell and remembers its id, then hides every action button
    /// and the counter before turning on those the type mask allows.
    /// </summary>
    public void SelectedChangeed(BagItem item)
    {
        if (_selectedItem != null)
        {
            _selectedItem.IsSelected = false;
        }
        LeftArea.SetActive(true);
        _selectedItem = item;
        SelectedID = _selectedItem.ItemData.id;
        _selectedItem.IsSelected = true;
        DescriptionText.text = GetDescription(_selectedItem.ItemData);
        TypeMaskEnum mask = (TypeMaskEnum)_selectedItem.ItemData.typeMask;

        SellButton.SetActive(false);
        BuyButton.SetActive(false);
        GiveButton.SetActive(false);
        PawnButton.SetActive(false);
        GoButton.SetActive(false);
        NumberControl.gameObject.SetActive(false);

        Debug.Log(mask);

        // The flag blocks run in order and each one resets NumberControl, so the last matching
        // block decides the limits and label: an item with CanSell and CanBuy ends up showing the
        // diamond name and the buy limits.
        if ((mask & TypeMaskEnum.CanSell) == TypeMaskEnum.CanSell)
        {
            SellButton.SetActive(true);
            GoldDiamonText.text = Word.GoldName;
            SellPriceText.text = _selectedItem.ItemData.gold.ToString();
            NumberControl.gameObject.SetActive(true);
            // Selling is capped at the number of items the player owns.
            NumberControl.MaxNumber = item.ItemData.count;
            NumberControl.MinNumber = 1;
            NumberControl.CurrentCount = 1;
        }
        if ((mask & TypeMaskEnum.CanBuy) == TypeMaskEnum.CanBuy)
        {
            BuyButton.SetActive(true);
            GoldDiamonText.text = Word.DiamonName;
            BuyPriceText.text = _selectedItem.ItemData.jewel.ToString();
            NumberControl.gameObject.SetActive(true);
            // The buy limit is what the player can afford, using integer division: money 1000 and
            // a gold price of 300 give 3. With both prices at 0 it stays 1, and a result of 0
            // becomes 1 because CountControl lifts MaxNumber to MinNumber.
            int number = 1;
            if (item.ItemData.gold != 0)
            {
                number = (int)(Global.Instance.PlayerInfo.money / item.ItemData.gold);
            }
            else if (item.ItemData.jewel != 0)
            {
                number = (int)(Global.Instance.PlayerInfo.jewel / item.ItemData.jewel);
            }
            NumberControl.MaxNumber = number;
            NumberControl.MinNumber = 1;
            NumberControl.CurrentCount = 1;
        }
        if ((mask & TypeMaskEnum.CanGive) == TypeMaskEnum.CanGive)
        {
            GiveButton.SetActive(true);
        }
        if ((mask & TypeMaskEnum.CanPawn) == TypeMaskEnum.CanPawn)
        {
            PawnButton.SetActive(true);
            NumberControl.gameObject.SetActive(true);
            NumberControl.MaxNumber = item.ItemData.count;
            NumberControl.MinNumber = 1;
            NumberControl.CurrentCount = 1;
        }
        // A positive jump value is the target that OnGoButtonClicked passes to
        // MainPageControler.Jump.
        if (_selectedItem.ItemData.jump > 0)
        {
            GoButton.SetActive(true);
        }
        NameText.text = _selectedItem.ItemData.name;
        BagItemSnapShort.GetComponent<BagItem>().SetData(item.ItemData);
        ProductNum.text = item.ItemData.count.ToString();
    }

    /// <summary>
    /// Resets the details panel and hides it; the snapshot's SetData(null) only empties its counter
    /// text.
    /// </summary>
    private void Clear()
    {
        SellButton.SetActive(false);
        GoldDiamonText.text = string.Empty;
        BuyButton.SetActive(false);
        DescriptionText.text = string.Empty;
        SellPriceText.text = string.Empty;
        BuyPriceText.text = string.Empty;
        NameText.text = string.Empty;
        BagItemSnapShort.GetComponent<BagItem>().SetData(null);
        LeftArea.SetActive(false);
    }

    /// <summary>
    /// Shared with BagSellBuy and GiveProp to turn a server error code into a message.
    /// CODE_APP_SERVER_ERROR_MSG shows the reply's msg field, and unlisted codes show the generic
    /// text.
    /// </summary>
    public static void ShowErrorMessage(ServerErrorCode code, JsonObject json)
    {
        string message = string.Empty;
        switch (code)
        {
            case ServerErrorCode.PARAM_MISSING:
                message = Word.BAG_CLIENT_ERROR;
                break;
            case ServerErrorCode.NOT_ENOUGH_MONEY:
                message = Word.TooPoorOnGold;
                break;
            case ServerErrorCode.NOT_ENOUGH_JEWEL:
                message = Word.TooPoorOnDiamond;
                break;
            case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                message = Word.BAG_NOT_ENOUGH_ITEM;
                break;
            case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                message = Word.BAG_CAN_NOT_OPERATION;
                break;
            case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                message = Word.BAG_SERVER_ERROR;
                break;
            case ServerErrorCode.WITH_OUT_OP_TARGET:
                message = Word.BAG_UID_NOT_EXIST;
                break;
            case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                message = Word.YOU_VIP_LEVEL_TOO_LOW;
                break;
            case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                message = json["msg"].ToString();
                break;
            default:
                message = Word.UNKNOWNERROR;
                break;
        }

        // A VIP-level error offers a pay choice; confirming opens the shop on the gold tab.
        if (code == ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW)
        {
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.CancelOrImmediatelyPay, delegate(bool isok)
            {
                if (isok)
                {
                    Global.Instance.Context = Global.ShopBarType.GOLD;
                    DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
                }
            });
        }
        else
        {
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, null);
        }
    }

    /// <summary>
    /// Takes the jump target first, closes this dialog, moves the main page there and reports the
    /// mapped event if one exists.
    /// </summary>
    public void OnGoButtonClicked()
    {
        int position = _selectedItem.ItemData.jump;
        DialogFactory.Instance.DeSpwan(transform);
        MainPageControler.Instance.Jump(position);
        if (ConfigManager.GameConfig.BagEventIDMap.ContainsKey(_selectedItem.ItemData.id))
        {
            Utility.ReportPlayerBehaviorNew((int)ConfigManager.GameConfig.BagEventIDMap[_selectedItem.ItemData.id], Global.Instance.PlayerInfo);
        }
    }

    /// <summary>
    /// Shows a message only when the reply's error flag is true.
    /// </summary>
    protected override void OnSellItemCallBack(JsonObject json)
    {
        if (Convert.ToBoolean(json["error"]))
        {
            ServerErrorCode code = (ServerErrorCode)Convert.ToInt32(json["code"]);
            ShowErrorMessage(code, json);
        }
    }

    /// <summary>
    /// Same handling as OnSellItemCallBack, for buy replies.
    /// </summary>
    protected override void OnBuyItemCallBack(JsonObject json)
    {
        if (Convert.ToBoolean(json["error"]))
        {
            ServerErrorCode code = (ServerErrorCode)Convert.ToInt32(json["code"]);
            ShowErrorMessage(code, json);
        }
    }



}
