/*
 * Shows one mail's title, formatted send time and content, and acts on it. SetData calls Dispose
 * and RegisterEvent before storing the mail. onGetMailItem and onDelMail later pass that mail to
 * Mail.Instance.RemoveItems and then despawn this view, so the list dialog must be open.
 */
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class MailDetal : WorldBehaviour
{
    public Text TitleText;
    public Text TimeText;
    public Text ContentText;
    public Transform Layout;

    private S_MailItem _itemData;
    public void SetData(S_MailItem itemData)
    {
        Dispose();
        RegisterEvent();
        _itemData = itemData;
        TitleText.text = itemData.title;
        // The send time is formatted with Word.DateTimeFormat.
        TimeText.text = Utility.ConvertIntDateTime(itemData.time).ToString(Word.DateTimeFormat);
        ContentText.text = itemData.content;
    }

    protected override void onGetMailItem(JsonObject json)
    {
        Mail.Instance.RemoveItems(_itemData);
        Return2List();
    }

    protected override void onDelMail(JsonObject json)
    {
        Mail.Instance.RemoveItems(_itemData);
        Return2List();
    }

    public void OnClickDeleteMailButton()
    {
        GameObject windows = Instantiate(ResourcesManager.MessageBoxPrefab) as GameObject;
        // The DeleteOrGet dialog passes true to claim the attachments and false to delete the
        // mail.
        windows.GetComponent<MessageBox>().Show(Word.ConfirmDeleteMail, MessageBox.StyleEnum.DeleteOrGet, delegate (bool isReceiveAttachment)
        {
            if (isReceiveAttachment)
            {
                ReceiveBagItems();
            }
            else
            {
                DeleteMail(_itemData.id);
            }
        });
    }

    public void Return2List()
    {
        DialogFactory.Instance.DeSpwan(transform);
    }

    public void ReceiveBagItems()
    {
        GetAttachment(_itemData.id);
    }
}
