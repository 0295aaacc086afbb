/*
 * Checks a real-name form: the name must match a fixed character range and the ID number must be
 * 15 digits, 18 digits, or 17 digits followed by a digit or X. On success it confirms, marks the
 * player as authenticated, closes itself, and runs an optional follow-up action.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


public class RealName : MonoBehaviour
{
    #region Unity Variable
    public InputField NameInput;
    public InputField NumberInput;
    #endregion

    #region varible
    /// <summary>
    /// Run after a successful check, once the form has closed.
    /// </summary>
    public GenericDelegate HiddenButtonAction;
    #endregion

    #region Unity OnclickEvent
    public void OnOKButtonClicked()
    {

        if (!Regex.IsMatch(NameInput.text, @"^[一-龥]+$",  RegexOptions.IgnoreCase))
        {
            MessageBox.ShowDialog(Word.RealNameNameErrro, MessageBox.StyleEnum.OK, null);
            return;
        }
        // The third choice accepts 17 digits followed by a digit, X or x; IgnoreCase also covers
        // the lowercase form.
        if (!Regex.IsMatch(NumberInput.text,@"^(^\d{15}$|^\d{18}$|^\d{17}(\d|X|x))$", RegexOptions.IgnoreCase))
          {
              MessageBox.ShowDialog(Word.RealNameNumberError, MessageBox.StyleEnum.OK, null);
            return;
        }
        // The callback ignores isOK, so closing the confirmation by any route marks the player as
        // authenticated.
        MessageBox.ShowDialog(Word.RealNameOK, MessageBox.StyleEnum.OK,(bool isOK)=>
            {
                Global.Instance.IsAuthenRealNumber = true;
                DialogFactory.Instance.DeSpwan(transform);
                if (HiddenButtonAction != null)
                {
                    HiddenButtonAction();
                }
            });
    }
    #endregion

    #region Unity OnclickEvent
    public void OnCloseButtonClicked()
    {

        DialogFactory.Instance.DeSpwan(transform);
    }
    #endregion
}
