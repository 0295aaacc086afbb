/*
 * Dialog for redeeming a CD key. OnOKButtonClick rejects an empty input and passes the text to
 * ExchangeCDKey from DialogBase. Replies come back through the overridden onGetSpreeReward and
 * ExchangeCDKeyCallBack. On success, a grand key only shows a confirmation; otherwise the reward
 * JSON becomes a DropItem list for a RewardCanvas, and the money and jewel totals from the same
 * reply are applied afterwards. Server error codes are mapped to Word texts and shown in a message
 * box.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConvertCode : DialogBase
{
    /// <summary>
    /// When true, the success path skips reward parsing and only shows Word.ConvertSuccess, so the
    /// reply need not carry reward, money or jewel keys.
    /// </summary>
    public bool IsGrandCDK = false;

    public InputField CDKeyInput;

    public Text CDKText;

    public Text CDKDetailText;

    protected override void OnCreate()
    {
        // The input is cleared on both create and dispose, so a reused dialog starts with an empty
        // key field.
        CDKeyInput.text = string.Empty;
    }

    protected override void OnDispose()
    {
        CDKeyInput.text = string.Empty;
    }

    public string CDKGetWay { set { CDKText.text = value; } }

    public void OnOKButtonClick()
    {
        if (string.IsNullOrEmpty(CDKeyInput.text))
        {
            MessageBox.ShowDialog(Word.CDKeyCANNOTEMPTY, MessageBox.StyleEnum.OK);
            return;
        }
        ExchangeCDKey(CDKeyInput.text);
    }
    protected override void onGetSpreeReward(JsonObject json)
    {
        Debug.Log(json.ToString());
        if (IsGrandCDK)
        {
            MessageBox.ShowDialog(Word.ConvertSuccess, MessageBox.StyleEnum.OK);
        }
        else
        {
            DropInfo _reward = JsonConvert.DeserializeObject<DropInfo>(json["reward"].ToString());
            List<DropItem> _rewards = new List<DropItem>();
            // Gold and jewel become DropItems only when non-zero, using the configured drop IDs.
            // Gold is cast to int, so a gold of 1500 yields count 1500. Item entries are appended
            // as received.
            if (_reward.gold != 0)
            {
                _rewards.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)_reward.gold });
            }
            if (_reward.jewel != 0)
            {
                _rewards.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = _reward.jewel });
            }
            if (_reward.items != null)
            {
                _rewards.AddRange(_reward.items);
            }
            GameObject rewardObject = Resources.Load("UI/RewardCanvas") as GameObject;
            GameObject rewardClone = (GameObject)UnityEngine.Object.Instantiate(rewardObject, Vector3.zero, Quaternion.identity);
            // The money and jewel totals are read from the reply and applied inside the callback
            // handed to RewardCanvas.SetData. OnPlayerInfoChanged follows so listeners refresh.
            rewardClone.GetComponent<RewardCanvas>().SetData(_rewards, () =>
            {
                long _money = Convert.ToInt64(json["money"].ToString());
                long _jewel = Convert.ToInt64(json["jewel"].ToString());
                Global.Instance.PlayerInfo.money = _money;
                Global.Instance.PlayerInfo.jewel = _jewel;
                Global.Instance.OnPlayerInfoChanged();
            });
        }
    }
    protected override void ExchangeCDKeyCallBack(JsonObject json)
    {
        S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (_CBHeader.error)
        {
            // Any code not matched below keeps this text, formatted with the numeric code.
            string errortext = string.Format(Word.UNKNOWN_ERROR, _CBHeader.code);
            switch ((ServerErrorCode)_CBHeader.code)
            {
                case ServerErrorCode.FA_SPREE_IS_USED_ALREADY:
                    {
                        errortext = Word.FA_SPREE_TYPE_NOT_IN_DB;
                        break;
                    }
                case ServerErrorCode.FA_SPREE_TYPE_USED_ALREADY:
                    {
                        errortext = Word.FA_SPREE_TYPE_USED_ALREADY;
                        break;
                    }
                case ServerErrorCode.FA_SPREE_CHANNEL_ERROR:
                    {
                        errortext = Word.FA_SPREE_CHANNEL_ERROR;
                        break;
                    }
                case ServerErrorCode.FA_SPREE_KEY_TIMEOUT:
                    {
                        errortext = Word.FA_SPREE_KEY_TIMEOUT;
                        break;
                    }
                case ServerErrorCode.FA_SPREE_TYPE_NOT_IN_DB:
                    {
                        errortext = Word.FA_SPREE_TYPE_NOT_IN_DB;
                        break;
                    }
                // Shows the server-supplied message text as is.
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errortext = _CBHeader.msg;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(errortext, MessageBox.StyleEnum.OK);
        }
    }
}
