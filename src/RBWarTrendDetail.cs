/*
 * Fills the detail panel of the result history: floored black and red percentages, 20 colour dots,
 * 18 card faces, and a grid of runs 6 cells tall and 18 columns wide. Dots and faces follow the
 * same keep-newest and padding rules as RBWarTrend. The grid turns each run of one colour into
 * columns of six.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RBWarTrendDetail : MonoBehaviour {
	const int GRID_ROW_COUNT = 6;
	const int GRID_COLUMN_COUNT = 18;
	const int DOT_COUNT = 20;
	const int FACE_COUNT = 18;
	const string INVISIABLE = "invisiable";

	public List<RBTrendDot> Dots;
	public List<RBTrendDot> Grid;
	public List<RBTrendFace> Faces;

	public List<List<RBTrendDot.DotTypeEnum>> GridDotsLogical = new List<List<RBTrendDot.DotTypeEnum>> ();
		
	public Text BlackPercent;
	public Text RedPercent;

	public Transform TransLayout;

	void Start () {

	}

	public void SetData(S_RBOutComeDetail data) {
		if (data == null) {
			return;
		}

		// Both percentages are floored, so 0.555 gives 55% and 44%, which can total 99.
		this.BlackPercent.text = string.Format ("{0}%", Mathf.FloorToInt(data.blackPercent * 100));
		this.RedPercent.text = string.Format ("{0}%", Mathf.FloorToInt((1 - data.blackPercent) * 100));

		if (data.outCome != null) {
			this.UpdateDots (data.outCome);
			this.UpdateFaces (data.outCome);
		}

		this.UpdateGrid (data.outComeRow);
	}

	private void UpdateDots(List<S_RBWarOutComeItem> outCome) {
		var colorDots = new List<RBTrendDot.DotTypeEnum> ();
		foreach (var item in outCome) {
			colorDots.Add ((RBTrendDot.DotTypeEnum)item.win);
		}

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

	private void UpdateGrid(List<S_RBOutComeRowItem> dots) {
		var dotsLogical = GetGridDotsLogical (dots);

		// Keeps the last 18 columns and pads empty columns after them. Grid is then written column
		// by column, six cells each, so Grid[c * 6 + r] holds column c, cell r, and Grid needs 108
		// entries.
		if (dotsLogical.Count > GRID_COLUMN_COUNT) {
			var removeCount = dotsLogical.Count - GRID_COLUMN_COUNT;
			dotsLogical.RemoveRange (0, removeCount);
		}

		if(dotsLogical.Count < GRID_COLUMN_COUNT) {
			var missingCount = GRID_COLUMN_COUNT - dotsLogical.Count;
			for (int i = 0; i < missingCount; i++) {
				dotsLogical.Add (this.CreateEmptyColumn());
			}
		}

		var row = 0;
		var index = 0;
		for (; row < dotsLogical.Count; row++) {
			for (int col = 0; col < dotsLogical[row].Count; col++) {
				this.Grid [index++].DotType = dotsLogical [row] [col];
			}
		}
	}

	private List<List<RBTrendDot.DotTypeEnum>> GetGridDotsLogical(List<S_RBOutComeRowItem> dots) {
		var dotsLogical = new List<List<RBTrendDot.DotTypeEnum>> ();
		foreach (var item in dots) {
			// A run of count cells takes count / 6 columns, plus one more if any cells remain.
			// Count 8 gives one full column and a second column with 2 coloured cells followed by
			// 4 invisible ones.
			var dotLogicalColumnCount = item.count / GRID_ROW_COUNT;
			var remain = item.count % GRID_ROW_COUNT;
			var colIndex = remain > 0 ? dotLogicalColumnCount + 1 : dotLogicalColumnCount;
			var oneDomainValue = 0;
			for (int i = 0; i < colIndex; i++) {
				var column = this.CreateEmptyColumn ();
				for (int j = 0; j < column.Count && oneDomainValue < item.count; j++,oneDomainValue++) {
					// Type 0 is black and any other type is red; the inner loop stops once count
					// cells are coloured.
					column [j] = item.type == 0 ? RBTrendDot.DotTypeEnum.Black : RBTrendDot.DotTypeEnum.Red;
				}

				dotsLogical.Add (column);
			}
		}

		return dotsLogical;
	}

	/// <summary>
	/// Builds one column of six invisible cells, used both for padding and as the base of each run
	/// column.
	/// </summary>
	private List<RBTrendDot.DotTypeEnum> CreateEmptyColumn() {
		var row = new List<RBTrendDot.DotTypeEnum> ();
		for (int j = 0; j < GRID_ROW_COUNT; j++) {
			row.Add (RBTrendDot.DotTypeEnum.InVisiable);
		}

		return row;
	}

	public void OnCloseButtonClicked() {
		// Returns the panel to RBWarFactory.
		RBWarFactory.Instance.DeSpwan (this.transform);
	}
}
