/*
 * Handles the private-room dialog with two panels. One creates a room from the selected
 * player-count and entry-fee toggles. The other joins a room by typing digits into a row of text
 * slots. Both actions go through base-class requests, and each request has a callback that either
 * shows a mapped error message or stores the result and loads the game scene. After a successful
 * create, the remembered type and fee choose the analytics event that is reported.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrivateRoom : DialogBase
{
    #region Unity Variable
    public List<Toggle> RoomTypeToggle;
    public List<Toggle> EnterFeeToggle;
    public Image CreateRoomImage;
    public Image EnterRoomImage;
    public Sprite SelectedSprite;
    public Sprite NormalSprite;
    public GameObject CreateRoomContent;
    public GameObject EnterRoomContent;
    public List<Text> RoomNumberTexts;
    #endregion
    #region Varible
    /// <summary>
    /// Filled after the create request is sent and read by the create callback for reporting.
    /// </summary>
    private int recordType;
    private int recordFee;
    /// <summary>
    /// Indexed in parallel with RoomTypeToggle, so toggle 0 means 4 players and toggle 1 means 2.
    /// There must be no more toggles than values.
    /// </summary>
    private List<int> RoomTypeValue = new List<int> { 4, 2 };
    /// <summary>
    /// Indexed in parallel with EnterFeeToggle; for example, toggle 2 gives a fee of 500000.
    /// </summary>
    private List<int> EnterFeeValue = new List<int> { 10000, 100000, 500000, 1000000 };
    private string InputString = string.Empty;
    #endregion
    #region 事件
    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        foreach (var item in RoomNumberTexts)
        {
            item.text = string.Empty;
        }
    }
    #endregion
    #region Unity OnclickEvent

    /// <summary>
    /// The first toggle that is on wins. If none is on, 0 is sent for that field. Despite the
    /// names, both locals hold the mapped values, not the indices.
    /// </summary>
    public void OnCreateButtonClicked()
    {
        int roomTypeIndex = 0;
        for (int i = 0; i < RoomTypeToggle.Count; i++)
        {
            if (RoomTypeToggle[i].isOn)
            {
                roomTypeIndex = RoomTypeValue[i];
                break;
            }
        }

        int enterFeeIndex = 0;
        for (int i = 0; i < EnterFeeToggle.Count; i++)
        {
            if (EnterFeeToggle[i].isOn)
            {
                enterFeeIndex = EnterFeeValue[i];
                break;
            }
        }
        CreatePrivateRoom(roomTypeIndex, enterFeeIndex);

        // Stored for the create callback, which uses them for OnReportUserBehavior on success.
        recordFee = enterFeeIndex;
        recordType = roomTypeIndex;
    }

    public void OnCreateRoomButtonClicked()
    {
        EnterRoomImage.sprite = NormalSprite;
        CreateRoomImage.sprite = SelectedSprite;
        CreateRoomContent.SetActive(true);
        EnterRoomContent.SetActive(false);
    }

    public void OnEnterRoomButtonClicked()
    {
        EnterRoomImage.sprite = SelectedSprite;
        CreateRoomImage.sprite = NormalSprite;
        CreateRoomContent.SetActive(false);
        EnterRoomContent.SetActive(true);
    }

    /// <summary>
    /// Fills the first empty slot left to right; once every slot holds a digit, further presses are
    /// ignored.
    /// </summary>
    public void OnNumberButtonClicked(int number)
    {
        Debug.Log(number.ToString());
        foreach (var item in RoomNumberTexts)
        {
            if (string.IsNullOrEmpty(item.text))
            {
                item.text = number.ToString();
                break;
            }
        }
    }
    protected override void OnCreatePrivateRoomCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        var info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        // Codes not listed below keep this text, formatted with the numeric code.
        string context = string.Format(Word.UNKNOWN_ERROR, info.code);
        if (info.error)
        {
            switch (info.code)
            {
                case (int)ServerErrorCode.FA_USER_NOT_EXIST:
                    context = Word.FA_USER_NOT_EXIST;
                    break;
                case (int)ServerErrorCode.FA_IN_PVP_ROOM:
                    context = Word.YOU_ARE_ON_PVP_LOCK_STATUS;
                    break;

                case (int)ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    context = Word.FA_CAN_NOT_ENTER_ROOM;
                    break;

                case (int)ServerErrorCode.FA_MONEY_TOO_LESS:
                    context = Word.TooPoorOnGold;
                    break;
                // For this code the server's own message text is shown as is.
                case (int)ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    context = info.msg;
                    break;

                default:
                    break;
            }

            MessageBox.ShowDialog(context, MessageBox.StyleEnum.OK, null);

        }
        else
        {
            // The full packet is read again as the success type and kept globally for the
            // game-loading scene.
            S_CreatePrivateRoomCallBackInfo result = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CreatePrivateRoomCallBackInfo>(json.ToString());
            Global.Instance.PrivateRoomConfig = result;
            SceneControler.Go2GameLoading();
            OnReportUserBehavior(recordType, recordFee);
        }
    }

    /// <summary>
    /// Slots are joined left to right; empty slots add nothing, so a partly filled entry sends a
    /// shorter number.
    /// </summary>
    public void OnOKButtonClicked()
    {
        string RoomNumber = string.Empty;
        foreach (var item in RoomNumberTexts)
        {
            RoomNumber += item.text;
        }
        CheckPrivateEnter(RoomNumber);
    }

    /// <summary>
    /// The callback gets back the number it was asked about and stores that number as the table to
    /// enter.
    /// </summary>
    protected override void OnCheckPrivateEnterCallBack(SimpleJson.JsonObject json, string roomNumber)
    {
        Debug.Log(json.ToString());
        var info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (info.error)
        {
            string message = string.Format(Word.UNKNOWN_ERROR, info.code);
            switch (info.code)
            {
                case (int)ServerErrorCode.FA_HAVE_NO_PRIVATE_ROOM:
                    message = Word.FA_HAVE_NO_PRIVATE_ROOM;
                    break;
                case (int)ServerErrorCode.FA_USER_NOT_EXIST:
                    message = Word.FA_USER_NOT_EXIST;
                    break;
                case (int)ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    message = Word.FA_CAN_NOT_ENTER_ROOM;
                    break;
                case (int)ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    message = info.msg;
                    break;
                case (int)ServerErrorCode.FA_MONEY_TOO_LESS:
                    message = Word.TooPoorOnGold;
                    break;
                default:
                    break;

            }
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, null);
        }
        else
        {

            Global.Instance.EnterPrivateRoomTableID = roomNumber;
            SceneControler.Go2GameLoading();
        }
    }

    public void OnClearButtonClicked()
    {
        foreach (var item in RoomNumberTexts)
        {
            item.text = string.Empty;
        }
    }
    #endregion
    #region Private
    /// <summary>
    /// Maps player count and fee to an event, so 4 players at 500000 reports HYYZOpen450. Any pair
    /// not listed falls back to HYYZOpen21.
    /// </summary>
    private void OnReportUserBehavior(int roomtype, int enterFee)
    {
        GameConfig.EventType eventType = GameConfig.EventType.HYYZOpen21;
        if (roomtype == 2)
        {
            switch (enterFee)
            {
                case 10000:
                    eventType = GameConfig.EventType.HYYZOpen21;
                    break;
                case 100000:
                    eventType = GameConfig.EventType.HYYZOpen210;
                    break;
                case 500000:
                    eventType = GameConfig.EventType.HYYZOpen250;
                    break;
                case 1000000:
                    eventType = GameConfig.EventType.HYYZOpen2100;
                    break;
                default:
                    break;
            }
        }
        else if (roomtype == 4)
        {
            switch (enterFee)
            {
                case 10000:
                    eventType = GameConfig.EventType.HYYZOpen41;
                    break;
                case 100000:
                    eventType = GameConfig.EventType.HYYZOpen410;
                    break;
                case 500000:
                    eventType = GameConfig.EventType.HYYZOpen450;
                    break;
                case 1000000:
                    eventType = GameConfig.EventType.HYYZOpen4100;
                    break;
                default:
                    break;

            }
        }
        Utility.ReportPlayerBehavior((int)eventType, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);

    }
    #endregion
}
