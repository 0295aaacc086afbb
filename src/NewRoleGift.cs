/*
 * Holds a new player's gift drop until it is opened, then plays it as a level-up reward. SetData
 * must be called first to store the drop JSON, the dialog whose backdrop is changed and the avatar
 * the reward flies from. OnGetGiftBagClick hides the gift package, reads "lootInfo" into a
 * DropInfo and shows it through a freshly spawned LevelUpReward dialog.
 */
using System;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class NewRoleGift : MonoBehaviour {

    private JsonObject dropInfo;
    private Transform DialogTransform;
    private Transform avatarTransform;
    private bool isBlackIgnore = false;
    public GameObject GiftPackage;

    public void OnGetGiftBagClick()
    {
        GiftPackage.SetActive(false);
        // Without stored drop data the click only hides the package.
        if (dropInfo != null)
        {
            DropInfo info = JsonConvert.DeserializeObject<DropInfo>(dropInfo["lootInfo"].ToString());
            long gold = Convert.ToInt64(info.gold.ToString());
            long diamond = Convert.ToInt64(info.jewel.ToString());

            Transform dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NewRoleGift);
            S_LevelUpReward levelUpReward = new S_LevelUpReward();
            levelUpReward.reward = info;
            // The backdrop is made to block raycasts while the reward plays.
            DialogTransform.GetComponent<GUIRayIgnore>().Isignore = false;
            dialog.GetComponent<LevelUpReward>().Show(levelUpReward, avatarTransform.position, () =>
            {
                // When the black backdrop is meant to be ignored, this callback makes its image
                // fully transparent and lets clicks pass through it again; otherwise the backdrop
                // is left as is.
                Color imageColor = DialogTransform.GetComponent<Image>().color;
                if (isBlackIgnore)
                {
                    DialogTransform.GetComponent<Image>().color = new Color(imageColor.r, imageColor.g, imageColor.b, 0);
                    DialogTransform.GetComponent<GUIRayIgnore>().Isignore = true;
                }
            }, false, true, this.transform);
        }
    }

    public void SetData(JsonObject drop, Transform dialogtransform, Transform avatar , bool isBlackImageIgnore)
    {
        dropInfo = drop;
        DialogTransform = dialogtransform;
        avatarTransform = avatar;
        isBlackIgnore = isBlackImageIgnore;
    }
}
