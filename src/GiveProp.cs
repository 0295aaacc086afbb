/*
 * Dialog for giving some of one bag item to another player by uid. SetData stores the item and the
 * starting count, the plus and minus buttons step Count by press and hold, and OK checks the typed
 * uid before sending the give request. A success reply replaces Global's bag, raises the bag event
 * and refreshes this dialog's item from the new list. An error reply goes through
 * Bag.ShowErrorMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using Newtonsoft.Json;

public class GiveProp : WorldBehaviour, IDialog
{
    public Button InCreaseButton;

    public Button DeCreaseButton;

    public BagItem SnapShort;

    public InputField Input;

    public Text NameText;

    public Text CountText;

    private S_BagItem _data;
    private int _count;
    /// <summary>
    /// Shared by both buttons, so releasing either one ends the hold loop.
    /// </summary>
    private bool IsButtonDown;

    /// <summary>
    /// Clamped to 1 through the owned count, with an upper end of at least 1, so owning 0 still
    /// allows 1. The setter reads _data, which is why SetData assigns it before Count.
    /// </summary>
    public int Count
    {
        get { return _count; }
        set
        {
            int count= _data.count< 1?1: _data.count;
            _count = Mathf.Clamp(value, 1, count);
            CountText.text = _count.ToString();
        }
    }

    void Start()
    {
        EventTriggerListener.Get(InCreaseButton.gameObject).onDown = OnIncreaseButtonDown;
        EventTriggerListener.Get(InCreaseButton.gameObject).onUp = OnIncreaseButtonUp;
        EventTriggerListener.Get(DeCreaseButton.gameObject).onDown = OnDecreaseButtonDown;
        EventTriggerListener.Get(DeCreaseButton.gameObject).onUp = OnDecreaseButtonUp;
    }

    public void SetData(S_BagItem data, int count)
    {
        _data = data;
        SnapShort.SetData(data);
        NameText.text = data.name;
        Count = count;
        Input.text = string.Empty;
        RegisterEvent();
    }

    public void OnIncreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(true));
    }

    /// <summary>
    /// Takes one step immediately, then every 0.1 s after a 0.5 s wait while held; the Count setter
    /// keeps each step in range.
    /// </summary>
    IEnumerator DetectAction(bool isIncrease)
    {
        if (isIncrease)
        {
            Count++;
        }
        else
        {
            Count--;
        }

        yield return new WaitForSeconds(0.5f);

        while (IsButtonDown)
        {
            if (isIncrease)
            {
                Count++;
            }
            else
            {
                Count--;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void OnIncreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    public void OnDecreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(false));
    }

    public void OnDecreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    /// <summary>
    /// Rejects an empty uid and the player's own uid, then sends the item id, Count and receiver.
    /// </summary>
    public void OnOKButtonClicked()
    {
        string value = Input.text.ToString();
        if (string.IsNullOrEmpty(value))
        {
            MessageBox.ShowDialog(Word.UIDCAN_NOT_EMPTY, MessageBox.StyleEnum.OK, null);
            return;
        }
        // Text that is not a whole number or is out of int range is rejected as an invalid UID.
        int receiverUID;
        if (!int.TryParse(value, out receiverUID))
        {
            MessageBox.ShowDialog(Word.InvalideUID, MessageBox.StyleEnum.OK, null);
            return;
        }

        if (receiverUID == Global.Instance.PlayerInfo.uid)
        {
            MessageBox.ShowDialog(Word.CanNotSendSlef, MessageBox.StyleEnum.OK, null);
            return;
        }
        this.GiveProp(_data.id, Count, receiverUID);
    }

    /// <summary>
    /// After the base handling, takes the new bag, publishes it, and looks up the same item id to
    /// refresh _data and the snapshot. If the item is gone, _data keeps its old values, and Count
    /// is not re-clamped until it next changes.
    /// </summary>
    protected override void onGiveItems(JsonObject json)
    {
        base.onGiveItems(json);
        List<S_BagItem> bags = JsonConvert.DeserializeObject<List<S_BagItem>>(json["bag"].ToString());
        Global.Instance.BagInfo = bags;
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(Word.GivePropSuccess, MessageBox.StyleEnum.OK, null);
        foreach (var item in bags)
        {
            if (item.id == _data.id)
            {
                _data = item;
                SnapShort.SetData(item);
                break;
            }
        }
    }

    /// <summary>
    /// Shows a message only when the reply's error flag is true.
    /// </summary>
    protected override void onGiveProp(JsonObject json)
    {
        if (Convert.ToBoolean(json["error"]))
        {
            ServerErrorCode code = (ServerErrorCode)Convert.ToInt32(json["code"]);
            Bag.ShowErrorMessage(code, json);
        }
    }

    public void OnCloseButtonClicked()
    {
        Dispose();
        DialogFactory.Instance.DeSpwan(transform);
    }

    /// <summary>
    /// IDialog close path; it behaves exactly like the close button.
    /// </summary>
    public void Close()
    {
        OnCloseButtonClicked();
    }
}
