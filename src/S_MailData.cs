/*
 * Plain holders for mail: an attachment object with items, gold and jewel, a mail item that sorts
 * by status, and an attachment-claim result that lists the mail Ids.
 */
using System;
using System.Collections.Generic;

public class S_MailObject
{
    public List<DropItem> items;
    public long gold;
    public long jewel;
}

public class S_MailItem : IComparable
{
    /// <summary>
    /// Auto-property for the selection state; CompareTo ignores it.
    /// </summary>
    public bool IsSelected
    {
        get; set;
    }

    /// <summary>
    /// 
    /// 对象比较
    /// 
    /// </summary>
    public int CompareTo(object obj)
    {
        // A null argument or one that is not a mail item gives 0, so it sorts as equal. Otherwise,
        // when this status is 0 and the other is not, the result is -1; for example, this status 0
        // against the other's 3 returns -1.
        S_MailItem mail = obj as S_MailItem;

        if(mail == null)
        {
            return 0;
        }

        //同类型返回0
        if (mail.status == status)
        {
            return 0;
        }
        //未读的排在前面
        if (mail.status != 0 && status == 0)
        {
            return -1;
        }
        //已读的排列在后面
        return 1;
    }

    public string id;
    public int sender;
    public string dispatcher;
    public int receiver;
    public string title;
    public string content;
    public int status;
    public long time;
    public int itemId;
    public S_MailObject attachment;
    public long money;
    public long jewel;
    public long clearTime;
}

public class S_ReceiveMailAttachment
{
    public long modifyMoney;
    public long modifyJewel;
    public List<DropItem> modifyItems;

    public long money;
    public long jewel;

    public List<S_BagItem> items;

    public List<string> Ids;
}
