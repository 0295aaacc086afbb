/*
 * Shows the recent results as a strip of 15 colour dots and 7 card faces. SetData redraws both
 * strips from a history list. Add plays one new result: a fly icon slides in and every slot slides
 * left. After the tween, the first slot moves to the end, sits where the last one stood and takes
 * the new value. Add rotates Dots and Faces in place, so index 0 is always the slot that leaves
 * next.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RBWarTrend : MonoBehaviour {
	public Transform DotLayout;
	public Transform CardLayout;
	public List<RBTrendDot> Dots;
	public List<RBTrendFace> Faces;

	public Transform DotFly;
	public Transform FaceFly;

	private const float AnimationTime = 0.3f;

	private Vector3 DotFlyLocationPosition = new Vector3 (304f, 66f, 0f);
	private Vector3 FaceFlyLocationPosition = new Vector3 (359.4f, 27.6f, 0f);

	private Vector3 DotFly2LocationPosition = new Vector3 (251.5f, 19.5f, 0f);
	private Vector3 FaceFly2LocationPosition = new Vector3 (223f,-18.8f, 0f);

	/// <summary>
	/// The local x distance each dot slides left per new result; FaceSpace does the same for faces.
	/// </summary>
	private const float DotSpace = 41f;
	private const float FaceSpace = 87f;

	private const int DOT_COUNT = 15;
	private const int FACE_COUNT = 7;
	private const string INVISIABLE = "invisiable";

	public void Test() {
	}

	public void Add(bool isBlackWin,string face) {
			this.DisplayDotAnimation (isBlackWin);
			this.DisplayFaceAnimation (face);
	}

	public void SetData(List<S_RBWarOutComeItem> data) {
		this.UpdateDots (data);
		this.UpdateFaces (data);
	}

	private void UpdateDots(List<S_RBWarOutComeItem> outCome) {
		var colorDots = new List<RBTrendDot.DotTypeEnum> ();
		foreach (var item in outCome) {
			// The win value is cast straight to DotTypeEnum, so its numbers must match that enum's
			// values.
			colorDots.Add ((RBTrendDot.DotTypeEnum)item.win);
		}

		// Only the newest 15 results are kept, and gaps are padded with invisible dots at the
		// front so the newest result sits last. For example, 10 results give 5 invisible dots and
		// then the 10 colours.
		if (colorDots.Count > DOT_COUNT) {
			colorDots.RemoveRange (0,colorDots.Count - DOT_COUNT);
		}

		if(colorDots.Count < DOT_COUNT) {
			var missingCount = DOT_COUNT - colorDots.Count;
			for (int i = 0; i < missingCount; i++) {
				colorDots.Insert (0,RBTrendDot.DotTypeEnum.InVisiable);
			}
		}

		for (int i = 0; i < colorDots.Count; i++) {
			this.Dots [i].DotType = colorDots [i];
		}
	}

	private void UpdateFaces(List<S_RBWarOutComeItem> outCome) {
		var cardFaces = new List<string> ();
		foreach (var item in outCome) {
			cardFaces.Add (item.face);
		}

		if (cardFaces.Count > FACE_COUNT) {
			cardFaces.RemoveRange (0,cardFaces.Count - FACE_COUNT);
		}

		// Unlike the dots, missing faces are padded after the real ones: 3 faces fill slots 0 to
		// 2, and slots 3 to 6 get the invisible value.
		if(cardFaces.Count < FACE_COUNT) {
			var missingCount = FACE_COUNT - cardFaces.Count;
			for (int i = 0; i < missingCount; i++) {
				cardFaces.Add(INVISIABLE);
			}
		}
		
		for (int i = 0; i < cardFaces.Count; i++) {
			this.Faces [i].Face = cardFaces [i];
		}
	}

	private void DisplayDotAnimation(bool isBlackWin) {
		//飞
		this.DotFly.transform.localPosition = this.DotFlyLocationPosition;
		this.DotFly.gameObject.SetActive (true);
		this.DotFly.GetComponent<RBTrendDot> ().DotType = isBlackWin ? RBTrendDot.DotTypeEnum.Black : RBTrendDot.DotTypeEnum.Red;
		LeanTween.moveLocal (this.DotFly.gameObject, this.DotFly2LocationPosition, AnimationTime).onComplete = () => {
			this.DotFly.gameObject.SetActive (false);
		};

		// This position is captured before the tweens move anything, so the recycled dot lands on
		// the old last slot, one DotSpace right of where the new last dot ends up.
		var lastDotPosition = this.Dots [this.Dots.Count - 1].transform.position;


		foreach (var item in this.Dots) {
			LeanTween.moveLocalX (item.gameObject, item.transform.localPosition.x - DotSpace, AnimationTime);
		}

		LeanTween.delayedCall (this.gameObject, AnimationTime, () => {
			var lastOne = this.Dots [0];
			this.Dots.RemoveAt (0);
			this.Dots.Add (lastOne);
			lastOne.DotType = isBlackWin ? RBTrendDot.DotTypeEnum.Black : RBTrendDot.DotTypeEnum.Red;
			lastOne.transform.position = lastDotPosition;
		});
	}

	private void DisplayFaceAnimation(string cardFace) {
		this.FaceFly.GetComponent<RBTrendFace> ().Face = cardFace;

		this.FaceFly.transform.localPosition = this.FaceFlyLocationPosition;
		this.FaceFly.gameObject.SetActive (true);
		LeanTween.moveLocal (this.FaceFly.gameObject, this.FaceFly2LocationPosition, AnimationTime).onComplete = () => {
			this.FaceFly.gameObject.SetActive (false);
		};
		var lastFacePosition = this.Faces [this.Faces.Count - 1].transform.position;
		foreach (var item in this.Faces) {
			LeanTween.moveLocalX (item.gameObject, item.transform.localPosition.x - FaceSpace, AnimationTime);
		}

		LeanTween.delayedCall (this.gameObject, AnimationTime, () => {
			var lastOne = this.Faces [0];
			this.Faces.RemoveAt (0);
			this.Faces.Add (lastOne);
			lastOne.Face = cardFace;
			lastOne.transform.position = lastFacePosition;
		});
	}
}
