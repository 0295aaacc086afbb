/*
 * Binds one row of the main leaderboard from an S_RankListItem that RankList has already numbered
 * from 1. Ranks 1 to 3 get medal sprites instead of a number, and rank 0 means unranked, shown as
 * the global cap followed by "+".
 */
using System;
using System.Linq;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class RankListItem : ListItemBase
{
    #region Unity Variable
    public Image RankImage;
    public Text Number;
    public Text NickName;
    public Text Level;
    public Text Gold;
        
    public Sprite FirstSprite;
    public Sprite SecondSprite;
    public Sprite ThirdSprite;


    #endregion

    #region varible
    #endregion

    #region 事件
 
    public override void SetData(object objectData)
    {
        // Anything other than an S_RankListItem gives null here and throws on the next line.
        var userData = objectData as S_RankListItem;
        // 排名不用担心溢出，在RankList中以及进行处理
       switch(userData.Index)
        {
            case 1:
                RankImage.sprite = FirstSprite;
                RankImage.gameObject.SetActive(true);
                Number.gameObject.SetActive(false);
                break;
            case 2:
                RankImage.sprite = SecondSprite;
                RankImage.gameObject.SetActive(true);
                Number.gameObject.SetActive(false);
                break;
            case 3:
                RankImage.sprite = ThirdSprite;
                RankImage.gameObject.SetActive(true);
                Number.gameObject.SetActive(false);
                break;
            default:
                Number.gameObject.SetActive(true);
                RankImage.gameObject.SetActive(false);
                break;
        }
       // Rank 0 uses the cap from the last response, for example "500+" when MaxRankNum is 500.
       // For ranks 1 to 3 the number text is still set but hidden.
       if (userData.Index == 0)
       {
           Number.text = string.Format("{0}+",Global.Instance.MaxRankNum);
       }
       else
       {
           Number.text = userData.Index.ToString();
       }
       
        NickName.text = userData.nickName;

        //判断是否为null，主要为了活动用，活动都没有level
        if (Level != null)
        {
            Level.text = userData.level.ToString();
        }
        
        // The unsigned score is cast to long before formatting.
        Gold.text = Utility.ConvertNumber2String((long)userData.score);
    }

  
    #endregion
}
