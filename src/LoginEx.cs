/*
 * Drives the login screen. On start it reads a MAC address through the Android activity, resets
 * the server proxy, sets the frame rate and screen sleep, and shows the saved account when both a
 * name and a password are stored; then it starts a version check. The version check stores server
 * flags in Global and may set a forced-update flag that makes the start, register and login
 * buttons rerun the check. Those buttons and the switch-account button also require the agreement
 * box to be ticked. Quick start either logs in with stored credentials through Authen or requests
 * a new account, saves it and loads the main page.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Spine.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using SimpleJson;

public class LoginEx : DialogBase
{
	#region public field -----------------
	public Text AccountText;
	public GameObject Account;
	public Image Check;
	/// <summary>
	/// Assigned in Start, so it stays null until a LoginEx has started.
	/// </summary>
	public static LoginEx Instance;

	/// <summary>
	/// Copied from the version response's change value when that response reports an error; while
	/// true, the quick start, register and login buttons rerun CheckVersion instead of acting.
	/// </summary>
	private bool IsForceUpdate;

	#endregion

	#region private  field -----------------
	private Authen _authon = new Authen ();
	/// <summary>
	/// Starts true, so the agreement counts as given until toggled; the IsAgree setter keeps the
	/// Check image in step.
	/// </summary>
	private bool _isAgree = true;
	private static GenericDelegate<bool> agd = null;
	#endregion

	#region base function  -----------------
	protected override void OnCreate()
	{
	}
	
	protected override void OnDispose()
	{
	}
	void Start()
	{
		
		
		// Calls GetMacAdress on the current Android activity through the Java bridge, so that
		// activity must expose this method.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		Global.Instance.MacAdress=jo.Call<string>("GetMacAdress");

		ServerProxy.Dispose ();
		
		Application.runInBackground = true;

		Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;

		// 设置屏幕不锁屏
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (!string.IsNullOrEmpty (_authon.CurUserName) && !string.IsNullOrEmpty (_authon.CurPassWord)) {
			Account.SetActive(true);
			AccountText.text = _authon.CurUserName;
		}else{
			Account.SetActive(false);
		}
		
		Instance = this;

		SoundControler.Instance.PlaySound (SoundTypeEnum.Main);

		StartCoroutine (CheckVersion ());

		TalkingDataGA.OnStart (ConfigManager.GameConfig.TalkingDataAppID,ChannelName.Name);
	}
	void Update () {
		// Pressing escape (the back button on Android) asks whether to quit.
		if (Utility.IsPressedEscKey) {
			OnQuiteButtonClicked ();
		}
	}
	#endregion

	#region OnClick function  -----------------
	public void ShowSwitchPage()
	{
		if (!IsAgree) {
			MessageBox.ShowDialog(Word.UserServiceAgreement, MessageBox.StyleEnum.OK,null);
			return;
		}
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.SwitchAccount);
	}
	public void OnQuiteButtonClicked()
	{
		MessageBox.ShowDialog(Word.QueryQuite, MessageBox.StyleEnum.OKCancel, (bool isOK) => {
			if (isOK) {
				Application.Quit();
			}
		});
	}

	public void OnQuicklyStartButtonClicked()
	{
		// A pending forced update is handled before agreement, so it blocks even a user who has
		// agreed.
		if (IsForceUpdate) {
			StartCoroutine(CheckVersion());
			return;
		}
		if (!IsAgree) {
			MessageBox.ShowDialog(Word.UserServiceAgreement, MessageBox.StyleEnum.OK,null);
			return;
		}
		SoundControler.Instance.PlaySound (SoundTypeEnum.Click);
		/////快速开始前查询网络状态
		
		if(!Utility.CheckNetWorkReachability())
		{
			return;
		}
		// Without a complete stored name and password pair, a new account is requested; otherwise
		// Authen logs in with the stored pair.
		if(string.IsNullOrEmpty(_authon.CurUserName) || string.IsNullOrEmpty(_authon.CurPassWord))
		{
			StartCoroutine(QuicklyStart());
		}
		else
			StartCoroutine(_authon.LoginRequest(_authon.CurUserName,_authon.CurPassWord));
	}

	#endregion

	#region function ---------------------
	private IEnumerator QuicklyStart()
	{
		Loading.Show ();

		Dictionary<string, string> header = new Dictionary<string, string>();
		header["content-type"] = "application/json";
		header["x-device_id"] = Utility.DeviceID;
		
		// The body carries the device identifier, the channel and the MAC address read in Start,
		// and is posted because data is given.
		JsonObject input = new JsonObject ();
		input ["sim_id"] = SystemInfo.deviceUniqueIdentifier;
		input ["channel"] = ChannelName.Name;
		input ["MAC"] = Global.Instance.MacAdress;
		byte[] data = Encoding.UTF8.GetBytes (input.ToString ());
		WWW www = new WWW (ConfigManager.GameConfig.FastCreate_URL, data, header);
		
		yield return www;
		

		Loading.Hidden ();
		// The loading indicator is already hidden, so a transport error only logs and shows the
		// registration error.
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogError (www.error);
			MessageBox.ShowDialog(Word.RegisterError,MessageBox.StyleEnum.OK,null);
			yield break;
		}
		S_QuickStartInfo info = JsonConvert.DeserializeObject<S_QuickStartInfo> (www.text);
		if (info.error) {
			// Unlisted codes fill the UNKNOWN_ERROR template with the code; for example, code 7 is
			// shown through that template, and only SIMWITHMAXUSER gets its own text.
			string errorDesc = string.Format(Word.UNKNOWN_ERROR, info.code);
			switch ((ServerErrorCode)info.code) {
			case ServerErrorCode.SIMWITHMAXUSER: errorDesc = Word.SIMWITHMAXUSER; break;
			}
			MessageBox.ShowDialog(errorDesc, MessageBox.StyleEnum.OK,null);
			
		} else {
			
			// An account is added only when it is new or its password changed, so repeating quick
			// start with the same pair stores nothing twice.
			if(_authon.AccountPassWordMap==null || !_authon.AccountPassWordMap.ContainsKey(info.nickname) || _authon.AccountPassWordMap[info.nickname]!=info.password)
			{
				_authon.AddAccount (info.nickname,info.password);
			}
			#region 登陆信息保存成功
			_authon.CurUserName=info.nickname;

			_authon.CurPassWord=info.password;

			Global.Instance.Token=info.token;
			Global.Instance.UID = info.uid;
			Global.Instance.Host=info.host;
			Global.Instance.Port=info.port;
			Global.Instance.IsOpen = info.isOpen;
			SceneControler.Go2MainPageAsync();

			Global.Instance.IsComFomLoginPage=true;
			
			#endregion
		}
	}

	public void OnRegisterButtonClicked()
	{
		if (IsForceUpdate) {
			StartCoroutine(CheckVersion());
			return;
		}
		if (!IsAgree) {
			MessageBox.ShowDialog(Word.UserServiceAgreement, MessageBox.StyleEnum.OK,null);
			return;
		}
		SoundControler.Instance.PlaySound (SoundTypeEnum.Click);
		DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.Register);
	}

	public void ShowLoginDialog()
	{
		if (IsForceUpdate) {
			StartCoroutine(CheckVersion());
			return;
		}
		if (!IsAgree) {
			MessageBox.ShowDialog(Word.UserServiceAgreement, MessageBox.StyleEnum.OK,null);
			return;
		}
		SoundControler.Instance.PlaySound (SoundTypeEnum.Click);
		DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.LogIn);
	}
	
	private IEnumerator  CheckVersion()
	{
		Loading.Show (true);
		// Waits for ChooseDomain to finish before the version URL is read.
		yield return StartCoroutine (Utility.ChooseDomain ());
		Dictionary<string, string> header = new Dictionary<string, string>();
		header["content-type"] = "application/json";
		header["x-device_id"] = Utility.DeviceID;
		JsonObject input = new JsonObject();
		input["versionCode"] = 1;
		input["versionName"] = CurrentBundleVersion.version;
		input["versionChannel"] = ChannelName.Name;
		byte[] data = Encoding.UTF8.GetBytes(input.ToString());
		WWW www = new WWW(ConfigManager.GameConfig.VERSIONCHECK_URL, data, header);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError(www.error);
			Loading.Hidden ();
			MessageBox.ShowDialog(Word.CHECK_VERSION_ERROR, 	MessageBox.StyleEnum.OK,null);
			yield break;
		}
		Debug.Log (www.text);
		S_VersionCheck version = JsonConvert.DeserializeObject<S_VersionCheck> (www.text.ToString ());
		// These flags are stored before the status and error checks, so they apply even when the
		// check stops early.
		Global.Instance.IsOpen = version.isOpen;
		Global.Instance.IsSwitch2AiPay = version.payFlag;
		Global.Instance.CasinoVIPLimit = version.miniVip;
		Global.Instance.CasinoGoldLimit = version.miniMoney;

		Global.Instance.AppMask = version.appMask;

		Global.Instance.MiniMask = version.miniMask;

		// A status of 1 shows the server's comment and ends the check without reading the update
		// fields.
		if (version.status == 1) {
			Loading.Hidden ();
			MessageBox.ShowDialog(version.comment, MessageBox.StyleEnum.OK,null);
			yield break ;
		}
		
		if (version.error) {
			// When change is true, the dialog offers only OK and the forced flag is set; otherwise
			// OK/Cancel lets the user skip. Choosing OK opens the update URL.
			IsForceUpdate = version.change;
			MessageBox.ShowDialog(Word.UpdateSuggest,version.change ? MessageBox.StyleEnum.OK : MessageBox.StyleEnum.OKCancel , (bool isok) => {
				if(isok){
					Application.OpenURL(version.url);
				}
			});
		}
		
		
		Loading.Hidden ();
	}
	#endregion

	private bool IsAgree
	{
		get
		{
			return _isAgree;
		}
		set
		{
			_isAgree = value;
			Check.gameObject.SetActive(value);
		}
	}

	#region OnclickEvent function  ------------------
	public void OnClickCheckBox()
	{
		// Unticking shows the agreement message at once; ticking shows nothing.
		IsAgree = !IsAgree;
		if (!IsAgree) {
			MessageBox.ShowDialog(Word.UserServiceAgreement, MessageBox.StyleEnum.OK,null);
		}
	}
	public void ShowUserServiceAgreement()
	{
		DialogFactory.Instance.Spwan (DialogFactory.PrefabTypeEnum.UserServiceAgreement);
	}
	#endregion

	
}
