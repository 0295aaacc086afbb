/*
 * Shows a result image picked by index from AnimationSprites, with its multiplier as text, so
 * multi 3 reads "X3".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotMachineBalanceAnimation : MonoBehaviour {

    public Image AnimationImage;
    public Text MultiText;
    public List<Sprite> AnimationSprites;
	public void Refresh(int type, int multi) {
		this.AnimationImage.sprite = this.AnimationSprites [type];
		this.MultiText.text = string.Format ("X{0}", multi);
	}

}
