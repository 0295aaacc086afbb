/*
 * Cannon selection dialog. OnCreate creates ten EquipmentItem tiles once, and SetState marks each
 * tile as in use, owned or not owned from the player's VIP level and current cannon. Clicking a
 * tile runs OnClickItem, which moves the selection highlight and sets the confirm button's sprite.
 * OnButtonClick then either opens the gold shop or asks GameControler to change the cannon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Equipment : DialogBase
{
    public GameObject EquipmentItemPrefab;
    public Transform GridLayout;
    public GameObject SureButton;
    public Image SureImage;
    public Sprite BuySprite;
    public Sprite EquipSprite;
    public List<EquipmentItem> Items = new List<EquipmentItem>();
    private EquipmentItem _SeletedItem;
    protected override void OnCreate()
    {
        // Tiles stay in Items across openings, so they are created only while the list is empty.
        if (Items.Count == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject item = Instantiate<GameObject>(EquipmentItemPrefab);
                item.transform.SetParent(GridLayout, false);
                EquipmentItem equipmentItem = item.GetComponent<EquipmentItem>();             
                Items.Add(equipmentItem);
            }
        }
        SetState();
    }
    protected override void OnDispose()
    {
    }

    public void SetState()
    {      
        // Items must hold at least ten tiles, the same count OnCreate creates.
        for (int i = 0; i < 10;i++)
        {
            EquipmentItem cannonItem = Items[i];
            // Cannon types up to and including the VIP level count as owned. With vip_level 3,
            // types 0 to 3 are owned and types 4 to 9 are not.
            if (i <= Global.Instance.PlayerInfo.vip_level)
            {
                if (i == GameControler.Instance.Me.CannonType)
                {                     
                    // The cannon in use starts as the selection, so OnButtonClick has a target
                    // before any click.
                    _SeletedItem = cannonItem;
                    cannonItem.Reset(i, EquipmentItem.EquipmentStateEnum.OwnUse, OnClickItem);
                }
                else
                {                   
                    cannonItem.Reset(i, EquipmentItem.EquipmentStateEnum.OwnNotUse, OnClickItem);
                }
            }
            else
            {             
                cannonItem.Reset(i, EquipmentItem.EquipmentStateEnum.NotOwn, OnClickItem);
            }           
        }
    }

    public void OnButtonClick()
    {
        if (_SeletedItem.EquipmentState == EquipmentItem.EquipmentStateEnum.NotOwn)
        {
            // Buying closes this dialog first, sets the shop context to gold, then records
            // Equipment as the shop's Parent.
            DialogFactory.Instance.DeSpwan(transform);
            Global.Instance.Context = Global.ShopBarType.GOLD;
            Transform shop = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
            shop.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.Equipment;
        }
        else
        {
            // The current energy cannon is passed through unchanged; only the cannon type changes.
            GameControler.Instance.ChangeChairCannon(_SeletedItem.CannonType, GameControler.Instance.Me.CurrentEnergyCannon);           
        }
    }

    public void OnCloseButtonClick()
    {
        DialogFactory.Instance.DeSpwan(transform);
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);
    }

    public void OnClickItem(EquipmentItem item)
    {
        if (_SeletedItem != null)
        {
            _SeletedItem.SelectedImage.gameObject.SetActive(false);
        }       
        item.SelectedImage.gameObject.SetActive(true);
        _SeletedItem = item;
        if (item.EquipmentState == EquipmentItem.EquipmentStateEnum.NotOwn)
        {
            SureButton.SetActive(true);
            SureImage.sprite = BuySprite;
        }
        else if (item.EquipmentState == EquipmentItem.EquipmentStateEnum.OwnNotUse)
        {
            SureButton.SetActive(true);
            SureImage.sprite = EquipSprite;
        }
        else
        {
            // The cannon already in use needs no action, so the button is hidden.
            SureButton.SetActive(false);
        }
        // SetNativeSize runs after the sprite swap so the button takes the new sprite's size.
        SureImage.SetNativeSize();
    }
}
