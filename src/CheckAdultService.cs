/*
 * Consent dialog with an age toggle and a user-service toggle; its OK button is usable only while
 * both are on. The caller seeds the toggles and supplies a callback through SetToggleState. OK
 * runs that callback, then closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckAdultService : DialogBase
{
    public Toggle AdultToggle;

    public Toggle UserServiceToggle;

    public Button OkButton;

    public Material GrayDefault;

    GenericDelegate Handle;
    private bool _isCan;

    protected override void OnCreate()
    {
        AdultToggle.onValueChanged.AddListener(ToggleChangeState);
        UserServiceToggle.onValueChanged.AddListener(ToggleChangeState);
    }

    /// <summary>
    /// Setting this also enables or disables the OK button, clearing its material when true and
    /// applying GrayDefault when false.
    /// </summary>
    bool isCan
    {
        get { return _isCan; }
        set
        {
            _isCan = value;
            OkButton.enabled = isCan;
            OkButton.GetComponent<Image>().material = isCan ? null : GrayDefault;
        }
    }

    public void SetToggleState(bool isAdult, bool isAgree, GenericDelegate handle)
    {
        AdultToggle.isOn = isAdult;
        UserServiceToggle.isOn = isAgree;
        isCan = isAdult && isAgree;

        Handle = handle;
    }

    private void ToggleChangeState(bool state)
    {
        isCan = AdultToggle.isOn && UserServiceToggle.isOn;
    }

    public void OnOkButtonClick()
    {
        if (Handle != null)
        {
            Handle();           
        }
       
        Close();
    }

    protected override void OnDispose()
    {
        Handle = null;
        // The listeners are removed here because OnCreate adds them again on each Create.
        AdultToggle.onValueChanged.RemoveListener(ToggleChangeState);
        UserServiceToggle.onValueChanged.RemoveListener(ToggleChangeState);
    }
}
