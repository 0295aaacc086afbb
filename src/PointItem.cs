/*
 * A point marker whose highlight flag swaps its Image between two sprites.
 */
using UnityEngine;

public class PointItem : MonoBehaviour {
	public Sprite NormalSprite;
	public Sprite HighLightSprite;

	private bool _isHighLight;
	public bool IsHighLight {
		get {
			return _isHighLight;
		}
		set {
			_isHighLight = value;
			this.PointImage.sprite = value ? HighLightSprite : NormalSprite;
		}
	}

	private UnityEngine.UI.Image _pointImage;
	public UnityEngine.UI.Image PointImage {
		get {
			// The Image is fetched from this object on first use and kept.
			if (this._pointImage == null) {
				_pointImage = this.GetComponent<UnityEngine.UI.Image> ();
			}
			return _pointImage;
		}
	}
}
