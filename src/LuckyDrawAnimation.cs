/*
 * Plays the card-flip presentation of a draw result and then passes the result to the game
 * controller. Refresh must run before any card is picked, since it supplies the tier's rewards,
 * the won index and the amounts. Start shows the go button after 1 second and presses it on its
 * own after 12; a press flips the cards and picks card 0 on its own after 14 seconds. Picking a
 * card puts the won reward on it and the other rewards, shuffled, on the rest, then shows the end
 * button and quits after 11 seconds. All timers are tied to this gameObject, so each
 * LeanTween.cancel drops the pending ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDrawAnimation : MonoBehaviour
{
    public Animator DrawAnimator;
    public Sprite StartSprite;
    public Sprite EndSprite;
    public GameObject GoButton;
    public List<LuckyDrawItem> LuckDrawItems;
    public static LuckyDrawAnimation Instance;
    public Image ButtonContent;

    /// <summary>
    /// False until the first press; after that the go button quits instead of flipping.
    /// </summary>
    private bool IsButtonBeClicked = false;

    public SpriteRenderer GreenLightSpriteRender;

    private List<S_LuckyDrawRewardItem> _rewardInfo;
    private long _money;
    private long _diamon;
    private int _luckyIndex;

    public void Refresh(List<S_LuckyDrawRewardItem> rewardInfo, int luckyIndex,long money,long diamon)
    {
        Debug.Log("Refresh");
        _rewardInfo = rewardInfo;
        _luckyIndex = luckyIndex;
        for (var i = 0; i < _rewardInfo.Count; i++)
        {
            LuckDrawItems[i].Refresh(rewardInfo[i]);
        }
        _money = money;
        _diamon = diamon;
    }

    private void Start()
    {
        // Clears Isignore on the object named BlackImage; Quite sets it back to true.
        GameObject.Find("BlackImage").GetComponent<GUIRayIgnore>().Isignore = false;
        Instance = this;
        LeanTween.delayedCall(gameObject, 12, () =>
        {
            OnDisplayCompleted();
        });
        LeanTween.delayedCall(gameObject, 1, () =>
            {
                GoButton.SetActive(true);
                ButtonContent.sprite = StartSprite;
            });
    }

    public void OnGoButtonClicked()
    {
        if (!IsButtonBeClicked)
        {
            LeanTween.cancel(gameObject);
            DrawAnimator.SetTrigger("Flip");
            LeanTween.delayedCall(gameObject, 14, () =>
            {
                SelectItem(0);
            });
            IsButtonBeClicked = true;
            GoButton.SetActive(false);
        }
        else
        {
            Quite();
        }
    }

    public void OnItemClicked(int index)
    {
        // Clicks are ignored unless GreenLightSpriteRender's object is active.
        if (!GreenLightSpriteRender.gameObject.activeSelf)
            return;
        SelectItem(index);
    }

    private void SelectItem(int index)
    {
        LeanTween.cancel(gameObject);
        DrawAnimator.SetInteger("ItemIndex", index);
        LeanTween.delayedCall(gameObject, 11, () =>
        {
            Quite();
        });
        LeanTween.delayedCall(gameObject, 1, () =>
        {
            OnFlipCompleted();
        });
        var mitem = LuckDrawItems[index];
        mitem.Refresh(_rewardInfo[_luckyIndex]);
        // normalList gets every reward except the won one and items gets every card except the
        // picked one, so each remaining card receives one shuffled reward. This needs index within
        // the reward count and LuckDrawItems to hold at least that many cards.
        var normalList = new List<S_LuckyDrawRewardItem>();
        var items = new List<LuckyDrawItem>();
        for (var i = 0; i < _rewardInfo.Count; i++)
        {
            if (i != _luckyIndex)
            {
                normalList.Add(_rewardInfo[i]);
            }
            if (i != index)
            {
                items.Add(LuckDrawItems[i]);
            }
        }
        Utility.Shuffle(normalList);
        for (var i = 0; i < items.Count; i++)
        {
            items[i].Refresh(normalList[i]);
        }
    }

    private void OnDisplayCompleted()
    {
        OnGoButtonClicked();
    }

    private void OnFlipCompleted()
    {
        GoButton.SetActive(true);
        ButtonContent.sprite = EndSprite;
    }

    private void Quite()
    {
        GameObject.Find("BlackImage").GetComponent<GUIRayIgnore>().Isignore = true;
        // Hands over the won reward and amounts, then removes this object along with its pending
        // timers.
        GameControler.Instance.ShowLuckyDrawResult(_rewardInfo[_luckyIndex],_money,_diamon);
        Destroy(gameObject);
    }
}
