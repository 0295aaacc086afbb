/*
 * Shows one PVP room entrance with its minimum cannon multiple. It adds a lock when the player's
 * energy is below that minimum, a highlight when selected, and a free-entry mark when the entry
 * gold is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPEntrance : MonoBehaviour
{
    public Image SelectedBorder;
    public Image EntranceImage;

    public Text UnlockMultiText;

    public GameObject LockImage;
    public Image FreeTimesImage;
    private bool _isLocked;

    public bool IsLocked
    {
        get
        {
            return _isLocked;
        }
        set
        {
            _isLocked = value;
            LockImage.SetActive(value);
        }
    }

    private bool _isSelected;

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            SelectedBorder.gameObject.SetActive(_isSelected);
            // Unselected entrances are tinted to half brightness.
            EntranceImage.color = _isSelected ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);

        }
    }

    public void SetData(S_PVPTabConfigItem data)
    {
        if (data != null)
        {
            UnlockMultiText.text = string.Format(Word.PVPMiniMulti, ConfigManager.GetCannonMulti(data.minMulti));

            // Player energy is compared with minMulti, the same value shown through
            // ConfigManager.GetCannonMulti; an equal value unlocks the entrance.
            IsLocked = Global.Instance.PlayerInfo.energy < data.minMulti;

            if (FreeTimesImage != null)
                FreeTimesImage.gameObject.SetActive(data.gold == 0);
        }
    }
}
