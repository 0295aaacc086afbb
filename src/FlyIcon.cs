/*
 * Flies an icon between two points over one second while shrinking it to half size, then passes it
 * to SlotMachineFactory.DeSpwan and parks it far away.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class FlyIcon : MonoBehaviour {
	public Image IconImage;
	public List<Sprite> AnimationSprites;

	/// <summary>
	/// Cancelling the tweens here keeps their completion callbacks from running on a destroyed
	/// object.
	/// </summary>
	void OnDestroy() {
		LeanTween.cancel (this.gameObject);
	}

	public void Fly(Vector3 from, Vector3 to,int type) {
		this.IconImage.sprite = this.AnimationSprites [type];
		this.transform.position = from;
		this.transform.localScale = Vector3.one;
		LeanTween.move (this.gameObject, to, 1).onComplete = () => {
			SlotMachineFactory.Instance.DeSpwan(this.transform);
            this.transform.position = Vector3.one * 10000;
		};
		LeanTween.scale (this.gameObject, new Vector3 (0.5f,0.5f,0.5f), 1);
	}
}
