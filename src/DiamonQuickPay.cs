/*
 * A quick-pay dialog whose one action hands the diamond purchase to the inherited
 * PayForDiamonQuickly; Start, Update and OnDispose are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamonQuickPay : OfficialDialog
{

    #region Unity Variable

    #endregion

    #region varible
    #endregion

    #region 事件
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    protected override void OnDispose()
    {

    }

    #endregion

    #region Unity OnclickEvent

    /// <summary>
    /// Wired to the dialog's pay button; all purchase logic lives in the base dialog.
    /// </summary>
    public void OnQuickPayButtonClick()
    {
        PayForDiamonQuickly();
    }
    #endregion

    #region private
    #endregion
}
