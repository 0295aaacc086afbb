/*
 * A dialog that submits a chosen name, password and phone number through SetPlayerBand after
 * checking the inputs locally. onSetPlayerBand then takes one of two paths. It either replaces the
 * saved account with the name and password the server returns, or shows the server's error through
 * Authen.
 */
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class BindAccount : DialogBase
{
    public InputField NickNameText, PasswordText, ConfirmText, PhoneNoText;

    private Authen _authon = new Authen();
    /// <summary>
    /// Persisted as a PlayerPrefs int, 1 for true and 0 for false; a missing key reads as false.
    /// </summary>
    public static bool HaveBindAccount
    {
        get
        {
            return (PlayerPrefs.GetInt("HaveBindAccount", 0) != 0);
        }
        set
        {
            PlayerPrefs.SetInt("HaveBindAccount", value ? 1 : 0);
        }
    }
    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {
        NickNameText.text = string.Empty;
        PasswordText.text = string.Empty;
        ConfirmText.text = string.Empty;
        PhoneNoText.text = string.Empty;
    }

    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);

        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }

        string nickname = NickNameText.text;
        string passwortd = PasswordText.text;
        string confirmpwd = ConfirmText.text;
        string phoneno = PhoneNoText.text;

        // Checks run in order and stop at the first failure: empty name, empty password,
        // mismatched confirmation, then empty phone number.
        if (string.IsNullOrEmpty(nickname))
        {
            MessageBox.ShowDialog(Word.USERNAME_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(passwortd))
        {
            MessageBox.ShowDialog(Word.PASSWORD_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (confirmpwd != passwortd)
        {
            MessageBox.ShowDialog(Word.PASSWORD_NOT_EQUAL, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(phoneno))
        {
            MessageBox.ShowDialog(Word.Phone_NO_CanNotEmpty, MessageBox.StyleEnum.OK);
            return;
        }

        // The stored current password is sent along with the new name, phone number and password.
        SetPlayerBand(_authon.CurPassWord, nickname, phoneno, passwortd);
    }


    protected override void onSetPlayerBand(JsonObject json)
    {
        Debug.Log("onSetPlayerBand error: " + json["error"]);
        // isOK holds the reply's error flag, so the first branch runs when error is false.
        bool isOK = System.Convert.ToBoolean(json["error"].ToString());
        if (!isOK)
        {
            string newNickName = json["nickname"].ToString();
            string token = json["token"].ToString();
            string newpasswrod = json["password"].ToString();

            Global.Instance.PlayerInfo.nickname = newNickName;
            Global.Instance.Token = token;


            // The old entry is removed while CurUserName still holds the old name. The new name
            // and the password returned by the server then replace it.
            _authon.RemoveAccount(_authon.CurUserName);

            _authon.AddAccount(newNickName, newpasswrod);

            _authon.CurUserName = newNickName;
            _authon.CurPassWord = newpasswrod;
            Global.Instance.OnPlayerInfoChanged();

            DialogFactory.Instance.DeSpwan(transform);

            HaveBindAccount = true;

            Camera.main.GetComponent<MainPageControler>().BindAccountButton.SetActive(false);
        }
        else
        {
            // needNewPort is false, so a failed bind shows its error dialog without touching
            // Global.Host or Global.Port.
            _authon.CheckLoginRegisterResult(json.ToString(), false);
        }


    }

}
