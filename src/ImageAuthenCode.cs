/*
 * Shows a four-digit code as digit sprites and checks that the player types it back. SetData draws
 * the code and keeps the phone number. A correct entry on OK signs both through
 * Utility.EncryptImageAuthenCode and passes the signature, code and timestamp to Handler; the
 * close button passes three nulls instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class ImageAuthenCode : DialogBase
{
	public List<Sprite> NumberSprites;
	public InputField InputText;
	public List<Image> NumberImages;

	private string currentAuthenCode;

	public GenericDelegate<string,string, string> Handler;

	private string _PhoneNumber;
	#region Member function ------------------

	public void SetData(string phoneNo)
	{
		_PhoneNumber = phoneNo;
		// Needs at least 10 NumberSprites and 4 NumberImages; digits 3,0,7,7 set the images to
		// sprites 3, 0, 7 and 7 and the code to "3077".
		List<int> resultList = Generat4Number (out currentAuthenCode);
		for (int i = 0; i < resultList.Count; i++) {
			NumberImages [i].sprite = NumberSprites [resultList [i]];
		}


	}

	protected override void OnCreate()
	{
	}
	
	protected override void OnDispose()
	{
		_PhoneNumber = null;
		Handler = null;
		currentAuthenCode = null;
		InputText.text = string.Empty;
	}
	#endregion

	#region UI button click function ------------------
	public void OnOKButtonClciked()
	{
		// A mismatch keeps the dialog open, so the player can retry the same code.
		if (InputText.text != currentAuthenCode) {
			MessageBox.ShowDialog(Word.ConfirmCodeError, MessageBox.StyleEnum.OK, null);
			return;
		}
		if (Handler != null) {
			string timeStamp;
			string result = Utility.EncryptImageAuthenCode(_PhoneNumber,currentAuthenCode, out timeStamp);
			Handler(result, currentAuthenCode, timeStamp);
		}
		Close ();
	}

	public void OnCloseButtonClicked()
	{
		if (Handler != null) {
			Handler(null,null,null);
		}
		Close ();
	}
	#endregion

	#region function ------------------

	/// <summary>
	/// The integer Range(0,10) excludes 10, so each digit is 0 to 9, and leading zeros stay in the
	/// string.
	/// </summary>
	public List<int> Generat4Number(out string authenCode)
	{
		List<int> result = new List<int> ();
		authenCode = string.Empty;
		for (int i = 0; i < 4; i++) {
			int index = UnityEngine.Random.Range (0,10);
			result.Add (index);
			authenCode += index.ToString ();
		}
		return result;
	}
 	#endregion
}
