/*
 * Scroller row that renders a ChatData as "name:" plus the message; null or data of any other type
 * leaves the row unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;

public class ChatItem : ListItemBase
{
    public Text NickNameText;
    public Text ContentText;

    public override void SetData(object objectData)
    {
        ChatData data = objectData as ChatData;
        if (data == null)
        {
            return;
        }
        NickNameText.text = string.Format("{0}:", data.NickName);
        ContentText.text = data.Message;
    }
}
