/*
 * Displays loudspeaker messages through the base class, hides its object when disposed, and on
 * Awake becomes clickable so a click opens the loudspeaker sender dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBWarLoudSpeaker : LoudSpeaker
{
    public override void PushMessage(string message)
    {
        base.PushMessage(message);
    }

    /// <summary>
    /// Deactivates the object rather than removing it.
    /// </summary>
    protected override void Dispose()
    {
        this.gameObject.SetActive(false);
    }

    private void Awake()
    {
        GUIRayIgnore _guiIgnore = this.GetComponent<GUIRayIgnore>();
        if (_guiIgnore != null)
            _guiIgnore.Isignore = false;

        Button _priButton = this.GetComponent<Button>();
        // The listener is wired only when this code adds the Button; an existing Button gets no
        // listener here.
        if (_priButton == null)
        {
            _priButton = this.gameObject.AddComponent<Button>();
            _priButton.onClick.AddListener(OnLoudSpeakerClick);
        }
    }

    private void OnLoudSpeakerClick()
    {
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LoudSpeakerSender);
    }
}
