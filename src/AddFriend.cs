/*
 * Reads a numeric UID from an input field, sends a friend request with it, and shows the server's
 * answer in a message box. OnClickOK checks the text and calls Requiredsocial. The
 * RequiredsocialCallBack override reads the reply's error flag and code and picks the text to
 * show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

public class AddFriend : DialogBase 
{
    public InputField UIDInput;

    protected override void OnCreate()
    {
        // The field is cleared both when the dialog opens and when it is disposed, so each opening
        // starts with an empty field.
        UIDInput.text = string.Empty;
    }

    protected override void OnDispose()
    {
        UIDInput.text = string.Empty;
    }

    public void OnClickOK()
    {
        if (string.IsNullOrEmpty(UIDInput.text))
        {
            MessageBox.ShowDialog(Word.AddFriendUIDNull, MessageBox.StyleEnum.OK);
            return;
        }
        int uid=0;
        // A failed TryParse sets uid to 0, so this rejects any text that is not a valid int, such
        // as "12a" or a number above int.MaxValue. The text "0" parses and is sent.
        if (!int.TryParse(UIDInput.text, out uid)&&uid==0)
        {
            MessageBox.ShowDialog(Word.InvalideUID, MessageBox.StyleEnum.OK);
            return;
        }
        Requiredsocial(uid);
    }

    protected override void RequiredsocialCallBack(JsonObject json)
    {
        // The error flag arrives as a JSON value whose string form Convert.ToBoolean must accept,
        // such as "True" or "false".
        bool error = Convert.ToBoolean(json["error"].ToString());
        if (!error)
        {
            MessageBox.ShowDialog(Word.AddFriendSuccess, MessageBox.StyleEnum.OK, (bool isok) =>
            {
                // The dialog closes once the message box calls back, whatever value it passes.
                Close();
            });
        }
        else
        {
            int errorid = Convert.ToInt32(json["code"].ToString());
            string erroinfo = null;
            switch (errorid)
            {
                case 50000:
                    erroinfo = Word.HAS_SOCIAL_ALREADY;
                    break;
               case 50002:
                    erroinfo =Word.SOCIAL_STATUS_NO_ALLOW_THIS;
                    break;
               case 50004:
                    erroinfo =Word.YOU_CAN_NOT_OP_SELF;
                    break;
               case 50005:
                    erroinfo =Word.CAN_FIND_SUCH_PLAYER;
                    break;
               // Codes 4008 and 50005 both map to the same player-not-found text.
               case 4008:
                    erroinfo =Word.CAN_FIND_SUCH_PLAYER;
                    break;
               case 50006:
                    erroinfo =Word.HAVE_SOCIAL_IGNORE;
                    break;
                default:
                    // Any other code is formatted into the unknown-error text so the number is
                    // still shown.
                    erroinfo = string.Format(Word.UNKNOWN_ERROR, errorid);
                    break;
            }
            MessageBox.ShowDialog(erroinfo, MessageBox.StyleEnum.OK);
        }
    }
}
