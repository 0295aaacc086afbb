/*
 * Switches a leaderboard tab between its normal and selected look by swapping both the background
 * and label sprites and resizing each to its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTab : MonoBehaviour
{
    #region Unity Variable
    public Image DisplayText;
    
    #endregion

    #region varible
    public Image BackgroundImage;
    public Sprite NormalSprite;
    public Sprite SelectedSprite;
  
    public Sprite SeletedDisplayText;
    public Sprite UnSeletedDisplayText;

    #endregion

    #region 属性
    private bool _isSelected;
    /// <summary>
    /// Every assignment redraws, even when the value is unchanged.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;

            BackgroundImage.sprite = value ? SelectedSprite : NormalSprite;
            DisplayText.sprite = value ? SeletedDisplayText : UnSeletedDisplayText;
            BackgroundImage.SetNativeSize();

            DisplayText.SetNativeSize();
        }
    }
    #endregion


}
