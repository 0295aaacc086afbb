/*
 * Dialog that lets the player rename themselves. The OK handler checks the input field locally,
 * then sends the name through the inherited ChangeNickName request. The reply arrives in
 * ChangeNickNameCallBack. On an error, the server code is turned into a localized message box. On
 * success, the global player info and the saved account map move to the new name and the dialog
 * closes.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

public class ChangeNickName : DialogBase
{
    public InputField NickNameInput;

    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {
        // Clearing the field on dispose means the next time this dialog opens it starts empty.
        NickNameInput.text = string.Empty;
    }

    public void OnOKButtonClicked()
    {
        // Only null or empty text is refused here; length, validity and duplicates are judged by
        // the server and reported through the callback.
        if (string.IsNullOrEmpty(NickNameInput.text))
        {
            MessageBox.ShowDialog(Word.PLAYER_PROFILE_NULL);
            return;
        }
        this.ChangeNickName(NickNameInput.text);
    }
    protected override void ChangeNickNameCallBack(JsonObject json)
    {
        S_CallBackPacketHeader callback = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (callback.error)
        {
            string msg = null;
            // Five codes share the USERNAME_INVALID text. CODE_APP_SERVER_ERROR_MSG shows the
            // server's own message, and any unlisted code is formatted into UNKNOWN_ERROR with its
            // number.
            switch ((ServerErrorCode)callback.code)
            {
                case ServerErrorCode.PLAYER_PROFILE_MISSING:
                    msg = Word.PLAYER_PROFILE_MISSING;
                    break;
                case ServerErrorCode.USERNAME_INVALID:
                    msg = Word.USERNAME_INVALID;
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    msg = Word.USERNAME_INVALID;
                    break;
                case ServerErrorCode.PLAYER_NICKNAME_TOO_LONG:
                    msg = Word.USERNAME_INVALID;
                    break;
                case ServerErrorCode.PLAYER_NICKNAME_TOO_SHUT:
                    msg = Word.USERNAME_INVALID;
                    break;
                case ServerErrorCode.PLAYER_NICKNAME_ALREADY_EXIST:
                    msg = Word.PLAYER_NICKNAME_ALREADY_EXIST;
                    break;
                case ServerErrorCode.WITH_OUT_OP_TARGET:
                    msg = Word.WITH_OUT_OP_TARGET;
                    break;
                case ServerErrorCode.PLAYER_IS_NOT_BAND:
                    msg = Word.PLAYER_IS_NOT_BAND;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    msg = callback.msg;
                    break;
                default:
                    msg = string.Format(Word.UNKNOWN_ERROR, callback.code);
                    break;
            }
            MessageBox.ShowDialog(msg);
        }
        else
        {
            Authen authen = new Authen();
            // The stored name is the one echoed in the reply's nickname field, not the typed text.
            Global.Instance.PlayerInfo.nickname = json["nickname"].ToString();
            // The saved entry for the previous current name is dropped and re-added through
            // AddAccount under the new name with the current password, so the stored login follows
            // the rename.
            if(authen.AccountPassWordMap.ContainsKey(authen.CurUserName))
            {
                authen.AccountPassWordMap.Remove(authen.CurUserName);
            }
            authen.CurUserName = Global.Instance.PlayerInfo.nickname;
            authen.AddAccount(authen.CurUserName, authen.CurPassWord);
            Global.Instance.OnPlayerInfoChanged();
            Close();
        }
    }
}
