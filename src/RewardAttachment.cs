/*
 * Shows one reward icon with its amount, picking a gift or prop sprite by id and using
 * telephone-fare formatting for the configured fare id.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class RewardAttachment : MonoBehaviour
{
    public Transform AnimationTrans;
    public Image PropImage;
    public Text NumText;

    void Start()
    {
    }
    public void SetData(int id, int count)
    {
        // IDs 215 to 219 map to gift sprites 1 to 5; for example, id 217 loads gift 3. Any other
        // id loads a prop sprite.
        if (id >= 215 && id <= 219)
        {
            PropImage.sprite = ResourcesManager.LoadGiftSprite(id - 215 + 1);
        }
        else
        {
            PropImage.sprite = ResourcesManager.LoadPropsSprite(id);
        }
        if (id == ConfigManager.GameConfig.TelephoneFare)
        {
            NumText.text = Utility.ConvertTelephoneFare2String(count);
        }
        else
            NumText.text = Utility.ConvertNumber2String(count);

        if (AnimationTrans != null)
        {
            AnimationTrans.gameObject.SetActive(true);
        }

    }

}
