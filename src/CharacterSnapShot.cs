using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war portrait of the player's warrior.
/// Shows the warrior's level (title), the player's power this round and its share of the round
/// total. A level rise shows the title level-up effect.
/// </summary>
public class CharacterSnapShot : MonoBehaviour
{
    public Image CharacterImage;
    public List<Sprite> LevelSprites = new List<Sprite>();
    public Text LevelText;
    public Text PowerText;
    public Text PercentText;

    private const float LevelUpEffectTime = 2f;

    private int _level = -1;
    public int Level
    {
        set
        {
            bool isLevelUp = _level >= 0 && value > _level;
            _level = value;
            LevelText.text = value.ToString();
            if (value >= 0 && value < LevelSprites.Count)
            {
                CharacterImage.sprite = LevelSprites[value];
            }
            if (isLevelUp)
            {
                Transform effect = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.TitleLevelUp);
                effect.position = CenterWarControler.Instance.TitleLevelUpPosition.position;
                LeanTween.delayedCall(effect.gameObject, LevelUpEffectTime, () => { CenterWarFactory.Instance.DeSpwan(effect); });
            }
        }
    }

    /// <summary>
    /// Only the local player's values are shown; multi is the player's power, totalMulti the
    /// round total.
    /// </summary>
    public void UpdateValue(S_PlayerMultiInfo info)
    {
        if (info == null || info.uid != Global.Instance.UID)
        {
            return;
        }
        PowerText.text = Utility.ConvertNumber2String(info.multi);
        PercentText.text = info.totalMulti > 0 ? string.Format("{0}", Utility.ConvertDouble2Percent((float)info.multi / info.totalMulti)) : string.Empty;
    }

    /// <summary>
    /// A new round starts with no power; the level is kept.
    /// </summary>
    public void Reset()
    {
        PowerText.text = string.Empty;
        PercentText.text = string.Empty;
    }
}
