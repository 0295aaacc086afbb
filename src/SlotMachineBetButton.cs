/*
 * Drives the button for one betting area. SelfBetMoney and TotleBetMoney keep the formatted labels
 * in step with their values, and IsEnable switches the Button's interactivity together with a
 * white or grey tint. A click plays the configured sound and reports BetType to
 * SlotMachineControl.Instance. ShowFlash is a coroutine for StartCoroutine that blinks the area
 * and then reveals the own-bet label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SlotMachineBetButton : MonoBehaviour {
    /// <summary>
    /// Passed unchanged to SlotMachineControl.OnClickBetButton to identify this area.
    /// </summary>
    public int BetType;
    public Text SelfBetText;
    public Text TotleBetText;
    public Image SelfBetBackground;
    public SoundTypeEnum SoundType;

    public Image Background;
    long _selfBetMoney;
    public long SelfBetMoney {
        get {
            return _selfBetMoney;
        }
        set {
            _selfBetMoney = value;
            SelfBetText.text = Utility.ConvertNumber2String(value);
            // The own-bet backing appears only for a nonzero stake, so Clear hides it.
            SelfBetBackground.gameObject.SetActive(value != 0);
        }
    }
    long _totleBetMoney;
    public long TotleBetMoney {
        get {
            return _totleBetMoney;
        }
        set {
            _totleBetMoney = value;
            TotleBetText.text = Utility.ConvertNumber2String(value);
        }
    }

    public void OnClick() {
        SoundControler.Instance.PlaySound(SoundType);
        SlotMachineControl.Instance.OnClickBetButton(BetType);
    }
    readonly Color DisableColor = new Color(0.5f,0.5f,0.5f,1f);
    bool _isEnable;
    public bool IsEnable {
        get {
            return _isEnable;
        }
        set {
            _isEnable = value;
            Background.GetComponent<Button>().interactable = value;
            Background.color = value?Color.white:DisableColor;
        }
    }
    readonly int FlashTimes = 3;
    public IEnumerator ShowFlash() {
        // Three on/off cycles of 0.5 s each take 3 seconds. The last step sets IsEnable to false,
        // so the button ends disabled.
        for(int i =0;i<FlashTimes;i++) {
            IsEnable = true;
            yield return new WaitForSeconds(0.5f);
            IsEnable = false;
            yield return new WaitForSeconds(0.5f);
        }
        SelfBetText.gameObject.SetActive(true);
    }

    public void Clear() {
        SelfBetMoney = 0;
        TotleBetMoney = 0;
    }
}
