/*
 * Lets the player create or enter an account with a phone number and a phone verification code.
 * Requesting the code first opens ImageAuthenCode and waits for its Handler. It then posts the
 * phone, typed code, timestamp and signature, and locks the request button through a countdown.
 * Confirming posts the phone, code and device details to the fast-create URL. On success the
 * account is saved through Authen, and the main page opens if CheckLoginRegisterResult accepts the
 * response. OnDispose restores the fields and button for the next use.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.UI;
using System.Text;
using SimpleJson;

public class MobileFastCreate : DialogBase
{
	public InputField PhoneNoText;
	public InputField AuthenCodeText;
	public Text GetAuthenCodeText;
	public Button GetAuthenCodeButton;
	#region private field

	private Authen _authon = new Authen ();
	#endregion

	#region base function
	protected override void OnCreate()
	{
		GetAuthenCodeText.text = Word.GetAuthenCode;
	}

	protected override void OnDispose()
	{
		PhoneNoText.text = string.Empty;
		AuthenCodeText.text = string.Empty;
		GetAuthenCodeText.text = Word.GetAuthenCode;
		GetAuthenCodeButton.enabled = true;
	}
	#endregion

	public void OnOKButtonClicked()
	{
		// The phone number and code are required only while Global.Instance.loginAuth is true;
		// otherwise the request is sent even with empty fields.
		if (string.IsNullOrEmpty (PhoneNoText.text)&&Global.Instance.loginAuth.Value) 
		{
			MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK,null);
			return;
		}

		if (string.IsNullOrEmpty (AuthenCodeText.text)&&Global.Instance.loginAuth.Value) {
			MessageBox.ShowDialog(Word.PleaseEnterPLC, MessageBox.StyleEnum.OK,null);
			return;
		}
		StartCoroutine (QuicklyStart ());
	}

	public void OnMutliModeLoginClick()
	{
		SoundControler.Instance.PlaySound (SoundTypeEnum.Click);
		DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.LogIn);
		Close ();
	}
	private IEnumerator QuicklyStart()
	{
		Loading.Show ();
		Dictionary<string, string> header = new Dictionary<string, string>();
		header["content-type"] = "application/json";
		header["x-device_id"] = Utility.DeviceID;
		
		JsonObject input = new JsonObject ();
		input ["sim_id"] = SystemInfo.deviceUniqueIdentifier;
		input ["channel"] = ChannelName.Name;
		input ["phone"] = PhoneNoText.text;
		input ["code"] = AuthenCodeText.text;
		input["MAC"]=Global.Instance.MacAdress;
		input["Android_UA"]=Global.Instance.Android_UA;
		input["Location"]=Global._mLocation;
		input["imei"]=Global.Instance.imei;
		input["flag"]=ConfigManager.GameConfig.IsBaiduFLY;

		byte[] data = Encoding.UTF8.GetBytes (input.ToString ());
		WWW www = new WWW (ConfigManager.GameConfig.PLCFastCreate_URL, data, header);
		
		yield return www;
		Loading.Hidden ();
		
		
		
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogError (www.error);
			MessageBox.ShowDialog(Word.RegisterError,MessageBox.StyleEnum.OK,null);
			yield break;
		}
		S_QuickStartInfo info = JsonConvert.DeserializeObject<S_QuickStartInfo> (www.text);
		if (info.error) {
			string errorDesc = string.Format(Word.UNKNOWN_ERROR, info.code);
			switch ((ServerErrorCode)info.code) {
			case ServerErrorCode.SIMWITHMAXUSER: errorDesc = Word.SIMWITHMAXUSER; break;
			case ServerErrorCode.PHONE_CODE_AUTH_FAIL: errorDesc = Word.PHONE_CODE_AUTH_FAIL; break;
			case ServerErrorCode.PHONEMISSING: errorDesc = Word.PHONEMISSING; break;
			}
			MessageBox.ShowDialog(errorDesc, MessageBox.StyleEnum.OK,null);
		} else {
			// Same rule as the login screen: the account is added only when it is missing or its
			// stored password differs.
			if(_authon.AccountPassWordMap==null || !_authon.AccountPassWordMap.ContainsKey(info.nickname) || _authon.AccountPassWordMap[info.nickname]!=info.password)
			{
				_authon.AddAccount (info.nickname,info.password);
			}
			#region 登陆信息保存成功
			_authon.CurUserName=info.nickname;
			
			_authon.CurPassWord=info.password;

			// Unlike LoginEx.QuicklyStart, Global is not filled here; navigation depends on
			// CheckLoginRegisterResult returning true for the raw response.
			if(_authon.CheckLoginRegisterResult(www.text,true))
			{
				SceneControler.Go2MainPage();
				
				Global.Instance.IsComFomLoginPage=true;
				// Reports behavior 0 for the new uid after the page change starts.
				Utility.ReportPlayerBehavior(0,info.uid);
			}

			
			#endregion
		}
	}



	#region button click function

	public void OnClickgetPLCButton()
	{
		if(string.IsNullOrEmpty(PhoneNoText.text))
		{
			MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK,null);
			return;
		}
		StartCoroutine(GetPCLCode(PhoneNoText.text));
	}
	#endregion

	#region network function
	private IEnumerator GetPCLCode(string phoneNo)
	{
		// The three locals are captured by the Handler lambda; authen keeps its initial value
		// until the dialog answers.
		string authen = string.Empty;
		string resultCode = string.Empty;
		string resultTimeStamp = string.Empty;
		if(!Utility.CheckNetWorkReachability())
		{
			yield break;
		}

		Transform trans=DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.ImageAuthenCode);
		if(trans != null)
		{
			ImageAuthenCode codeS = trans.GetComponent<ImageAuthenCode>();
			codeS.SetData(phoneNo);
			// The dialog passes its signature, the code shown and the timestamp when OK succeeds,
			// or three nulls when it is closed.
			codeS.Handler = (string result, string code, string timeStamp) =>{
				authen = result;
				resultCode = code;
				resultTimeStamp = timeStamp;
			};
		}
		// Polls once per frame until the handler runs; a null result means the dialog was closed,
		// and nothing is requested.
		while (authen == string.Empty) {
			yield return null;
		}
		if (authen == null) {
			yield break;
		}
		Debug.Log (authen);
		Dictionary<string, string> header = new Dictionary<string, string>();
		header["content-type"] = "application/json";
		header["x-device_id"] = Utility.DeviceID;
		
		JsonObject input = new JsonObject ();
		input ["phone"] = phoneNo;
		input ["code"] = resultCode;
		input ["timeTmp"] = resultTimeStamp;
		input ["sign"] = authen;
		Debug.Log (input.ToString ());
		// The button text shows the in-progress message only while the request is pending; every
		// failure path restores GetAuthenCode.
		GetAuthenCodeText.text = Word.GetingAuthenCode;
		byte[] data = Encoding.UTF8.GetBytes (input.ToString ());
		WWW www = new WWW (ConfigManager.GameConfig.GetPLCCURL, data, header);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogError (www.error);
			MessageBox.ShowDialog (Word.GetPLCError, MessageBox.StyleEnum.OK,null);
			GetAuthenCodeText.text = Word.GetAuthenCode;
			yield break;
		}
		S_AuthenCodeInfo info = JsonConvert.DeserializeObject<S_AuthenCodeInfo> (www.text);
		if (info.error) {
			MessageBox.ShowDialog (Word.GetPLCError, MessageBox.StyleEnum.OK,null);
			GetAuthenCodeText.text = Word.GetAuthenCode;
		} else {
			// A response without error but with code 4021 shows GetPLCNoMore and leaves the button
			// usable.
			if(info.code==4021)
			{
				MessageBox.ShowDialog (Word.GetPLCNoMore, MessageBox.StyleEnum.OK,null);
				GetAuthenCodeText.text = Word.GetAuthenCode;
				yield break ;
			}

			// Disabling the Button component blocks further clicks until the countdown ends or
			// OnDispose resets it.
			GetAuthenCodeButton.enabled = false;
			// timer is in milliseconds: 60000 gives count 60, and the post-decrement makes the
			// label show 59 down to 0, one per second, for 60 seconds in all.
			int count = info.timer / 1000;
			while (count-- > 0) {
				GetAuthenCodeText.text = string.Format(Word.CanSendAuthenCodeAgain,count);
				yield return new WaitForSeconds(1);
				
			}
			GetAuthenCodeButton.enabled = true;
			GetAuthenCodeText.text = Word.GetAuthenCode;
		}
	}
	#endregion
}
