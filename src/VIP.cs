/*
 * VIP privilege dialog. OnCreate starts a coroutine that downloads per-level description strings
 * and calls GetVIPConfig. onGetVipConfig deserializes the server's VIP status, fills the progress
 * area and sets CurrentVIP. That property's setter redraws the cannon, name, arrows, reward icons
 * and description lines for the browsed level. GoLeft and GoRight animate the content items out,
 * step the level and slide them back.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// VIP.
/// </summary>
public class VIP : DialogBase
{
	public Image CannonImage;
	public GameObject CurrentVIPImage;
	public Text CurrentVipText;
	public GameObject NoVipObject;
	public Slider ExpSliderImage;
	public Text PayText;
	public Text VipNextText;
	public Text ProgressText;
	public GameObject GoRightButton;
	public GameObject GoLeftButton;
	public List<Sprite> CannonSprites;
	public Transform ItemsContainer;
	/// <summary>
	/// Parsed server status; null until onGetVipConfig runs, and CurrentVIP skips the reward icons
	/// while it is null.
	/// </summary>
	private S_VIPConfigs _configs;
	public GameObject BagItemPrefab;
	public GameObject VIPArrow;
	public Text NameText;
	public GameObject propagandaImage;
	public List<Transform> ContentItems;//当前面板上VIP等级配置列表
	public List<VipConfigItem> VipconfigTexts; //动画速阅文本
	public Text VipFlagText;
	public List<string> DetailStringRmote; //远程从服务器拉取的等级配置字符串

	protected override void OnCreate()
	{
		StartCoroutine(GetRemoteVIPConfig());//从服务器拉取的等级配置字符串
		GetVIPConfig();
	}

	protected override void OnDispose()
	{
	}

	protected override void onGetVipConfig(JsonObject json)
	{
		Loading.Hidden();

		Debug.Log(json.ToString());
		Debug.Log("test");
		_configs = JsonConvert.DeserializeObject<S_VIPConfigs>(json.ToString());
		// Above MaxVIP the promotional image replaces the arrow, and the browsed level is not set
		// here.
		if (_configs.vipLevel <= MaxVIP) 
		{
			propagandaImage.SetActive (false);
			var isVip = _configs.vipLevel > 0;
			CurrentVIPImage.SetActive(isVip);
			NoVipObject.SetActive(!isVip);
			CurrentVipText.text = isVip ? _configs.vipLevel.ToString() : string.Empty;
			VIPArrow.SetActive (true);

			// Guarded against nextVipExp 0; 300 of 1200 fills the slider to 0.25.
			ExpSliderImage.value = _configs.nextVipExp == 0 ? 0 : (float)_configs.currVipExp / (float)_configs.nextVipExp;
			PayText.text = _configs.needExp.ToString();
			VipNextText.text = string.Format("VIP{0}", _configs.vipLevel + 1);
			ProgressText.text = string.Format("{0}/{1}", _configs.currVipExp, _configs.nextVipExp);
			// Opens on the level after the player's current one, clamped by the setter, so a VIP 9
			// player browses level 9.
			CurrentVIP = Global.Instance.PlayerInfo.vip_level + 1;
		} 
		else 
		{
			propagandaImage.SetActive (true);
			VIPArrow.SetActive (false);
		}
	}

	#region properties
	private int _currentVIP;

	private const int MinVIP = 1;

	private const int MaxVIP = 9;

	private int CurrentVIP
	{
		get
		{
			return _currentVIP;
		}

		set
		{
			// Clamped to 1..9. CannonSprites is indexed by level, so it needs at least ten
			// entries, while vipConfig and the description list are indexed by level minus one.
			_currentVIP = Mathf.Max(MinVIP, Mathf.Min(MaxVIP, value));
			CannonImage.sprite = CannonSprites[_currentVIP];
			VipFlagText.text = _currentVIP.ToString ();
			NameText.text = Word.GetCannonName (_currentVIP);

			GoRightButton.SetActive((_currentVIP < MaxVIP));
			GoLeftButton.SetActive((_currentVIP > MinVIP));

			// Old reward icons are destroyed before the new level's gold, jewel and item rewards
			// are added, in that order.
			for (int i = 0; i < ItemsContainer.childCount; i++)
			{
				var tempChild = ItemsContainer.GetChild(i);
				Destroy(tempChild.gameObject);
			}
			if (_configs != null && _configs.vipConfig != null)
			{
				int level = _currentVIP - 1;
				if(_configs.vipConfig[level].reward.gold != 0)
				{
					S_BagItem temp = new S_BagItem()
					{
						id = ConfigManager.GameConfig.GoldDropID,
						count = (int)_configs.vipConfig[level].reward.gold
					};
					AddRewardItem(temp);
				}
				if(_configs.vipConfig[level].reward.jewel != 0)
				{
					S_BagItem temp = new S_BagItem()
					{
						id = ConfigManager.GameConfig.DiamondDropID,
						count = _configs.vipConfig[level].reward.jewel
					};
					AddRewardItem(temp);
				}
				foreach (var item in _configs.vipConfig[level].reward.items)
				{
					S_BagItem temp = new S_BagItem()
					{
						id = item.id,
						count = item.count
					};
					AddRewardItem(temp);
				}
			}
            // vip 信息
            string strArr = VIPConfig [_currentVIP - 1];
			// Each line of the level's description fills one VipconfigTexts slot; unused slots are
			// hidden, and lines beyond the slot count are not shown.
			string[] all = strArr.Split ('\n');

			for (int i = 0; i < VipconfigTexts.Count; i++) 
			{
				VipconfigTexts [i].gameObject.SetActive (all.Length > i);
				VipconfigTexts [i].Config = all.Length <= i ? string.Empty : all [i];
			}
            
		}
	}

	private void AddRewardItem(S_BagItem bagItem)
	{
		var item = Instantiate(BagItemPrefab);
		item.transform.SetParent(ItemsContainer, false);
		item.GetComponent<VipRewardItem>().SetData(bagItem);
	}

    #endregion

    #region event handler
    public void GoRight()
	{
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		StartCoroutine(GoAnimation(true));
	}

	public void GoLeft()
	{
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		StartCoroutine(GoAnimation(false));
	}

	private IEnumerator GoAnimation(bool isRight)
	{
		var system = EventSystem.current;
		// Input is switched off for the whole animation so further clicks cannot start overlapping
		// tweens. It comes back on only after the last slide.
		system.enabled = false;

		var offsets = new List<float>();
		foreach (var item in ContentItems)
		{
			offsets.Add(item.localPosition.x);
			LeanTween.moveLocalY(item.gameObject, -500, 0.25f).setEase(LeanTweenType.easeOutQuad);
			yield return new WaitForSeconds(0.15f);
		}

		yield return new WaitForSeconds(0.1f);

		if(isRight)
		{
			CurrentVIP++;
		}
		else
		{
			CurrentVIP--;
		}

		for (var i = 0; i < offsets.Count; i++)
		{
			// Each item restarts 450 units right of its saved X at Y 0 and eases back to its
			// original X.
			ContentItems[i].localPosition = new Vector3(450 + offsets[i], 0, 0);

			LeanTween.moveLocalX(ContentItems[i].gameObject, offsets[i], 0.3f).setEase(LeanTweenType.easeOutBack);
			yield return new WaitForSeconds(0.2f);
		}

		system.enabled = true;
	}
	#endregion
    
    #region Data

    /// <summary>
    /// Gets the remote VIP config.
    /// </summary>
    /// <returns>The remote VIP config.</returns>
    private IEnumerator GetRemoteVIPConfig()
	{
		var request = UnityWebRequest.Get(ConfigManager.GameConfig.VIPConfigRemotePath);
		yield return request.Send();

		// Only a 200 response without error is kept; the raw text is cached on Global so the
		// VIPConfig getter can parse it again.
		if (request.error == null)
		{
			if (request.responseCode == 200)
			{
                Global.Instance.VIPConfig = request.downloadHandler.text;
                DetailStringRmote = JsonConvert.DeserializeObject<List<string>>(Global.Instance.VIPConfig);
            }
		}
	}

	private List<string> VIPConfig
    {
        get
        {
            // Prefers the downloaded list only when it has exactly one entry per level, then the
            // cached text on Global, then the built-in Word.VIPDetailString.
            if (DetailStringRmote != null && DetailStringRmote.Count == MaxVIP)
            {
                return DetailStringRmote;
            }
            if (!string.IsNullOrEmpty(Global.Instance.VIPConfig))
            {
                DetailStringRmote = JsonConvert.DeserializeObject<List<string>>(Global.Instance.VIPConfig);
                return DetailStringRmote;
            }
            return Word.VIPDetailString;
        }
    }
    #endregion
}
