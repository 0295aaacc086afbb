/*
 * A list row variant that shows title, send time in Word.DateTimeFormat, the span until the clear
 * time, and content with newlines filtered out. ShowDetail plays a click sound and hands the mail
 * to Mail.Instance.ShowDetail.
 */
using System;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class MailItem : ListItemBase
{
    public Text Title;
    public Text ReceiveMailTime;
    public Text LeftTime;
    public Text MailContent;

    public List<Image> BagItems;

    private S_MailItem _mailItem;

    public override void SetData(System.Object objectData)
    {
        _mailItem = objectData as S_MailItem;
        if (_mailItem == null) return;
        Title.text = _mailItem.title;
        DateTime sendTime = Utility.ConvertIntDateTime(_mailItem.time);
        DateTime clearTime = Utility.ConvertIntDateTime(_mailItem.clearTime);
        var DateDelta = clearTime - sendTime;
        // Uses TimeSpan's default format; for example, 7 days and 2 hours reads "7.02:00:00".
        LeftTime.text = DateDelta.ToString();
        ReceiveMailTime.text = sendTime.ToString(Word.DateTimeFormat);
        MailContent.text = Utility.FilterNewLine(_mailItem.content);
    }

    public void ShowDetail()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Mail.Instance.ShowDetail(_mailItem);
    }
}
