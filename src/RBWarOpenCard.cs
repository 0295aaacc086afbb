using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-black war card deal and reveal.
/// Deals the two hands face down (State = Send), then SetData turns them over: the black hand
/// first, then the red one, each with its cards and hand type.
/// </summary>
public class RBWarOpenCard : MonoBehaviour {
	public enum AnimationState {
		Send
	}

	public Animator AnimatorControler;
	public List<Text> CardTexts = new List<Text>();
	public List<RBTrendFace> Faces = new List<RBTrendFace>();

	public AnimationState State {
		set {
			foreach (var text in CardTexts) {
				text.text = string.Empty;
			}
			foreach (var face in Faces) {
				face.Face = "invisiable";
			}
			AnimatorControler.SetTrigger(value.ToString());
		}
	}

	public void SetData(List<S_BullFighttCardFace> cardFace) {
		if (cardFace == null) {
			return;
		}
		for (int i = 0; i < cardFace.Count; i++) {
			if (i < CardTexts.Count && cardFace[i].card != null) {
				CardTexts[i].text = string.Join(" ", cardFace[i].card);
			}
			if (i < Faces.Count) {
				Faces[i].Face = cardFace[i].face;
			}
		}
		AnimatorControler.SetTrigger("Open");
	}
}
