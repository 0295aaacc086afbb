/*
 * Shows a bomb-gold table entrance as open or locked by comparing the player's energy and money
 * with the table's minMulti and minGold. The entrance art is tinted, the lock labels are toggled
 * and the button is disabled to match. CheckCanEnter repeats the energy test when asked, and shows
 * a dialog instead of letting the player in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombGoldEntrance : MonoBehaviour
{
    public Image BackgroundImage;
    public Image BoardImage;
    public Image TextImage;
    public Color DisableColor;
    public Spine.Unity.SkeletonGraphic Animation;
    public GameObject Lock;
    public Text LockText;
    public Text GoldLimitText;

    S_TableConfig _config;

    public void SetData(S_TableConfig config)
    {
        if (config != null)
        {
            _config = config;
            // True when energy is below config.minMulti; either this or the gold flag being true
            // locks the entrance.
            var isCanEnterByCheckMulti = Global.Instance.PlayerInfo.energy < config.minMulti;
            var isCanEnterByCheckGold = Global.Instance.PlayerInfo.money < config.minGold;

            // Either shortfall is enough: with enough energy but money below minGold, the art is
            // still tinted, Lock is shown and the button is disabled.
            var isCanEnter = isCanEnterByCheckMulti||isCanEnterByCheckGold;

            BoardImage.color = isCanEnter ? DisableColor : Color.white;
            TextImage.color = isCanEnter ? DisableColor : Color.white;
            Animation.color = isCanEnter ? DisableColor : Color.white;
            Lock.SetActive(isCanEnter);
            // The lock text is always formatted, but it is only visible when the energy rule fails
            // (see the SetActive below).
            LockText.text = string.Format(Word.BombGoldLocked, ConfigManager.GetCannonMulti(config.minMulti));
            GoldLimitText.text = isCanEnterByCheckGold?string.Format(Word.BombGoldLockeForGold, Utility.ConvertNumber2String(config.minGold)):string.Empty;
            LockText.gameObject.SetActive(isCanEnterByCheckMulti);
            GoldLimitText.gameObject.SetActive(isCanEnterByCheckGold);
            GetComponent<UnityEngine.UI.Button>().enabled = !isCanEnter;
        }
    }

    public bool CheckCanEnter()
    {
        // Returns false until SetData has stored a non-null config.
        if (_config==null)
        {
            return false;
        }
        // Only the energy rule is checked here; a gold shortfall shows only through the state that
        // SetData applied.
        if (Global.Instance.PlayerInfo.energy < _config.minMulti)
        {
            var msg = string.Format(Word.BombGoldLocked, ConfigManager.GetCannonMulti(_config.minMulti));
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK);
            return false;
        }

        return true;
    }
}
