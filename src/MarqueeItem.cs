/*
 * One cell of the marquee ring. It shows or hides its highlight image, greys its three images when
 * dark, and can blink its highlight while its bet buttons flash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class MarqueeItem : MonoBehaviour {
	public static readonly float LightLevelCount = 5;
	public List<SlotMachineBetButton> BetButtons;
	public Image LightImage;

    public Image IconImage;

	private Image _marqueeImage;
	private Image MarqueeImage
	{
		get
		{
			// The Image is looked up once on first use and then cached.
			if (this._marqueeImage == null)
			{
				this._marqueeImage = this.GetComponent<Image>();
			}
			return this._marqueeImage;
		}
	}

	private bool _isHighLight;

	public bool IsHighLight {
		get {
			return _isHighLight;
		}
		set {
			_isHighLight = value;
			this.LightImage.gameObject.SetActive(value);
		}
	}

	private bool _isDark;
	public bool IsDark
	{
		get
		{
			return this._isDark;
		}
		set
		{
			this._isDark = value;

			this.MarqueeImage.color = value ? DarkColor : Color.white;
		    this.IconImage.color = value ? DarkColor : Color.white;
			this.LightImage.color = value ? DarkColor : Color.white;
		}
	}
	private readonly int FlashTimes = 3;
	private Color DarkColor = new Color(0.5f,0.5f,0.5f);

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each bet button flashes in its own coroutine. The highlight then blinks three times, 0.5 s
	/// off and 0.5 s on, about 3 s in all, and ends visible without changing IsHighLight.
	/// </summary>
	public IEnumerator ShowFlashFrame() {
		foreach (var item in BetButtons) {
			StartCoroutine(item.ShowFlash());
		}

		for(int i =0 ;i < this.FlashTimes ;i++) {
			this.LightImage.gameObject.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			this.LightImage.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
	}
}
