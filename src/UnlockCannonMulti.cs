/*
 * Dialog that previews cannon multiplier levels around the next one to unlock. Reload builds five
 * energies centred on cannonEnergy + 1. Each one within 0..MAX_CANNONTYPE shows a slot with its
 * multiplier text, and the centre level also fills the gold bonus and diamond cost. Unlocking
 * closes the dialog and opens the shop with the diamond context set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockCannonMulti : MonoBehaviour, IDialog
{
    public List<Transform> Items;
    public Text GiveGoldTex;
    public Text NeedDiamonText;
    public List<Text> MultiTexts;
    public List<Image> CannonImages;
    private const int MinOffset = -2;
    private const int MaxOffset = 2;
    void HiddenAllItems()
    {
        foreach (var item in Items)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void Reload(int cannonEnergy,int cannonType)
    {
        HiddenAllItems();
        // For example, cannonEnergy 3 gives middle 4 and energies 2..6 in slots 0..4. Slot i
        // always holds offset i-2, so Items and MultiTexts need five entries.
        int middleEnergy = cannonEnergy + 1;
        List<int> lstEnergys = new List<int>();
        for (int i = MinOffset; i <= MaxOffset; i++)
        {
            lstEnergys.Add(middleEnergy + i);
        }
        foreach (var item in CannonImages)
        {
            // Every slot shows the same cannonType sprite.
            item.sprite = ResourcesManager.LoadGunSprite(cannonType);
        }
        for (int i = 0; i < lstEnergys.Count; i++)
        {
            // Out-of-range energies keep their slot hidden; cannonEnergy 0 gives -1..3, so slot 0
            // stays hidden.
            if(lstEnergys[i]<0|| lstEnergys[i]>ConfigManager.GameConfig.MAX_CANNONTYPE)
            {
                continue;
            }
            int curEnergty = lstEnergys[i];
            Items[i].gameObject.SetActive(true);
            MultiTexts[i].text = string.Format(Word.UnlockCannonMulti, ConfigManager.GetCannonMulti(curEnergty));

            // Only the centre level writes the gold and cost texts; if it is out of range those
            // texts keep earlier values.
            if (curEnergty == middleEnergy)
            {
                GiveGoldTex.text = ConfigManager.GetCannonMultiConfig(middleEnergy).gold + string.Empty;
                NeedDiamonText.text = string.Format("X{0}", ConfigManager.GetCannonMultiConfig(middleEnergy).needJew);
            }
        }
    }

    public void OnCloseButtonClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);
        DialogFactory.Instance.DeSpwan(transform);
    }

    public void OnClickUnlockButton()
    {
        // The dialog is closed before the shop is spawned.
        OnCloseButtonClick();
        Global.Instance.Context = Global.ShopBarType.DIAMOND;
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
    }

    public void Close()
    {
        OnCloseButtonClick();
    }
}
