/*
 * Registers an account from a typed username and password plus a confirmation field. The click
 * handler checks the inputs, then a coroutine posts JSON with device details to the register URL.
 * On success the typed username and password become the current account, are added to the saved
 * accounts, and the main page loads. The username is also sent as the nickname, and the phone
 * field is always a fixed literal.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using SimpleJson;

using System.Text;
public class Register : DialogBase
{
    public InputField NickNameText;
    public InputField PasswordText;
    public InputField ConfirmText;

    private Authen _authon = new Authen();

    protected override void OnCreate()
    {

    }

    /// <summary>
    /// Clears all three inputs so a reused dialog does not show the previous entry.
    /// </summary>
    protected override void OnDispose()
    {
        NickNameText.text = string.Empty;
        PasswordText.text = string.Empty;
        ConfirmText.text = string.Empty;
    }

    /// <summary>
    /// Checks run in order (network, username, password, then the confirmation match), and only the
    /// first failure is shown.
    /// </summary>
    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);

        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }

        string userName = NickNameText.text;
        string password = PasswordText.text;
        string confirmPassword = ConfirmText.text;

        if (string.IsNullOrEmpty(userName))
        {
            MessageBox.ShowDialog(Word.USERNAME_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            MessageBox.ShowDialog(Word.PASSWORD_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        // An exact string comparison, so differences in case or whitespace count as a mismatch; an
        // empty confirmation cannot pass because the password is already known to be non-empty.
        if (confirmPassword != password)
        {
            MessageBox.ShowDialog(Word.PASSWORD_NOT_EQUAL, MessageBox.StyleEnum.OK);
            return;
        }

        // The username is passed as both username and nickname, and the phone argument is a fixed
        // literal rather than user input.
        StartCoroutine(Regist(NickNameText.text, PasswordText.text, NickNameText.text, "18000000000"));
    }

    IEnumerator Regist(string userName, string password, string nickName, string phoneNo)
    {
        if (!Utility.CheckNetWorkReachability())
        {
            yield break;
        }

        Loading.Show(true);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;

        JsonObject input = new JsonObject();
        input["username"] = userName;
        input["password"] = password;
        input["nickname"] = nickName;
        input["channel"] = ChannelName.Name;
        input["sim_id"] = SystemInfo.deviceUniqueIdentifier;
        input["sex"] = 1;
        input["avatar"] = ConfigManager.GameConfig.DefaultHeaderID;
        input["phone"] = phoneNo;
        input["MAC"] = Global.Instance.MacAdress;
        input["Android_UA"] = Global.Instance.Android_UA;
        input["LocationInfo"] = Global._mLocation;
        input["imei"] = Global.Instance.imei;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;

        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.REGISTER_URL, data, header);
        yield return www;
        Loading.Hidden();
        // The overlay is already hidden on this path; only a generic register error is shown and
        // nothing is stored.
        if (!string.IsNullOrEmpty(www.error))
        {

            Debug.LogError(www.error);
            MessageBox.ShowDialog(Word.RegisterError, MessageBox.StyleEnum.OK);
            yield break;
        }

        Debug.Log(www.text);
        // Unlike phone registration, the stored credentials are the values the user typed, not
        // values read from the reply.
        if (_authon.CheckLoginRegisterResult(www.text, true))
        {
            _authon.CurUserName = userName;
            _authon.CurPassWord = password;
            _authon.AddAccount(userName, password);
            SceneControler.Go2MainPageAsync();
        }
    }
}
