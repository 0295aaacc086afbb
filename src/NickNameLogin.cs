/*
 * Runs the username-and-password login dialog. OK hands both fields to Authen.LoginRequestEx and
 * closes at once, without waiting for a result. OnDispose clears both fields.
 */
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class NickNameLogin : DialogBase
{

    public InputField NickName;

    public InputField Password;

    private Authen _authon = new Authen();

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        NickName.text = string.Empty;
        Password.text = string.Empty;
    }

    public void OnOKButtonClicked()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        // The dialog closes right after this call, so any login outcome is handled entirely inside
        // Authen.
        _authon.LoginRequestEx(NickName.text, Password.text);
        Close();
    }

    public void OnMobilePlcLoginClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MobileFastCreate);
        Close();
    }

}
