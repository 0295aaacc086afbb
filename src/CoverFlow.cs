/*
 * Runs a three-slot carousel. Items holds the transforms currently at the left, center and right
 * slots, in that order, and OrigianlItems holds a fixed reference order. A pointer press starts a
 * coroutine that turns a drag or a side tap into GoLeft or GoRight, or a center tap into the
 * ClickItem callback with the center item's name. Each move tweens all three items over TotleTime,
 * then rotates Items to match the new layout and enables the FishEffect child only on the center
 * item. IsFlowing blocks a second move until the first finishes, and Move2CanEnterRoom snaps
 * straight to a chosen layout.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 这个代码实现的是低级方案
/// 支持滑动
/// </summary>
public class CoverFlow : MonoBehaviour,IPointerDownHandler
{
    public enum CoverFlowTypeEnum
    {
        Left=0,
        Center,
        Right
    }

    public GenericDelegate<string> ClickItem;

    private Vector3 mouseDownPos = Vector3.zero;

    public List<Transform> Items;

    /// <summary>
    /// Reference order used by Move2CanEnterRoom; Items is reordered by every move, but this list
    /// is only read.
    /// </summary>
    public List<Transform> OrigianlItems;

    public Vector3 LeftPosition;

    public Vector3 CenterPosition;

    public Vector3 RightPosition;

    static readonly Vector3 MinScale = new Vector3(0.8f,0.8f,0.8f);
    static readonly Vector3 MaxScale = new Vector3(1f, 1f, 1f);

    public GameObject NoviceLock;
    public GameObject IntermediateLock;
    public GameObject SeniorLock;

    /// <summary>
    /// Length in seconds of one move; the off-screen item uses two 0.15 s halves, which together
    /// match it.
    /// </summary>
    const float TotleTime = 0.3f;

    /// <summary>
    /// ±510 is where a side item shrinks away before reappearing on the opposite side; ±400 and 0
    /// are the resting slots.
    /// </summary>
    const float LeftLeftPosX=-510f;
    const float LeftPosX = -400f;
    const float CenterPosX = 0f;
    const float RightPosX = 400f;
    const float RightRightPosX=510f;

    /// <summary>
    /// Set by GoLeft and GoRight and cleared in their delayed callback after TotleTime; while it is
    /// true, further moves are ignored.
    /// </summary>
    bool IsFlowing=false;

    void Start()
    {
        Items[0].localScale = MinScale;
        Items[2].localScale = MinScale;
    }

    /// <summary>
    /// Write-only: false shows the lock object and true hides it; a missing lock is skipped.
    /// </summary>
    public bool CanEnterNovice
    {
        set
        {
            if (NoviceLock != null)
            {
                NoviceLock.SetActive(!value);
            }
        }
    }

    public bool CanEnterSenior
    {
        set
        {
            if (SeniorLock != null)
            {
                SeniorLock.SetActive(!value);
            }
        }
    }

    public bool CanEnterIntermediate
    {
        set
        {
            if(IntermediateLock!=null)
            {
                IntermediateLock.SetActive(!value);
            }
        }
    }

    /// <summary>
    /// Moves the carousel left: the right item slides to center, the center item moves to the left
    /// slot, and the left item vanishes off the left edge and reappears at the right slot.
    /// </summary>
    public void GoLeft()
    {
        if(IsFlowing==false)
        {
            IsFlowing = true;
            ProcressLeft(Items[0], true);
            ProcessCenter(Items[1], true);
            ProcessRight(Items[2], true);

            // The list rotation waits until the tweens end so Items keeps matching the positions
            // seen on screen.
            LeanTween.delayedCall(gameObject, TotleTime, () =>
            {
                ResetAfterGoLeft();
                IsFlowing = false;
            });
        }
    }

    /// <summary>
    /// 向右滑动操作
    /// </summary>
    public void GoRight()
    {
        if(IsFlowing==false)
        {
            IsFlowing = true;
            ProcressLeft(Items[0], false);
            ProcessCenter(Items[1], false);
            ProcessRight(Items[2], false);

            LeanTween.delayedCall(gameObject, TotleTime, () =>
            {
                ResetAfterGoRight();
                IsFlowing = false;
            });
        }
    }

    /// <summary>
    /// 向右滑动重置variable列表图片
    /// </summary>
    private void ResetAfterGoRight()
    {
        // After GoRight the old left item is center: e.g. [A,B,C] becomes [C,A,B].
        Transform rightItem = Items[2];
        Items[2] = Items[1];
        Items[1] = Items[0];
        Items[0] = rightItem;
        ResetEffectState(Items);
    }

    private void ResetEffectState(List<Transform> items)
    {
        foreach(var item in items)
        {
            // IndexOf returns the first match, so this assumes each transform appears once in the
            // list.
            bool isCenter =  items.IndexOf(item)==(int)CoverFlowTypeEnum.Center;
            VisualTreeHelper.FindChild(item, "FishEffect").gameObject.SetActive(isCenter);
        }
    }

    /// <summary>
    /// 向左滑动重置的方法
    /// </summary>
    private void ResetAfterGoLeft()
    {
        Transform rightItem = Items[0];
        Items[0] = Items[1];
        Items[1] = Items[2];
        Items[2] = rightItem;
        ResetEffectState(Items);
    }

    /// <summary>
    /// 左侧处理
    /// </summary>
    private void ProcressLeft(Transform tran, bool gotoLeft)
    {
        if (gotoLeft)
        {
            // Shrinks to zero while moving past the left slot, then at the halfway point jumps to
            // the right slot and grows back to MinScale over the second half.
            LeanTween.moveLocalX(tran.gameObject,LeftLeftPosX,0.15f);
            LeanTween.scale(tran.gameObject, new Vector3(0f, 0f, 0f), 0.15f);
           
            LeanTween.delayedCall(gameObject, 0.15f, () =>
            {
                tran.localPosition = new Vector3(RightPosX, 0f, 0f);

                LeanTween.scale(tran.gameObject, MinScale, 0.15f);
            });
        }
        else
        {
            // Going right, the left item becomes the center: it reaches full size, and the value
            // tween brightens its Spine graphic and images from 0.5 to 1 grey level.
            LeanTween.moveLocalX(tran.gameObject, CenterPosX, TotleTime);
            LeanTween.scale(tran.gameObject, MaxScale, TotleTime);

            //透明度
            LeanTween.value(gameObject, (float v) =>
            {
                tran.FindChild<SkeletonGraphic>().color = new Color(v, v, v, 1f);

                foreach (var item in tran.FindChildren<Image>())
                {
                    item.color = new Color(v, v, v, 1f);
                }

            }, 0.5f, 1f, TotleTime);

        }
    }

    private void ProcessCenter(Transform tran, bool gotoLeft)
    {
        if (gotoLeft)
        {
            // In either direction the center item leaves to a side, shrinks, and dims from 1 to
            // 0.5; only the target x differs.
            LeanTween.moveLocalX(tran.gameObject, LeftPosX, TotleTime);
            LeanTween.scale(tran.gameObject, MinScale, TotleTime);

            LeanTween.value(gameObject, (float v) =>
            {
                tran.FindChild<SkeletonGraphic>().color = new Color(v, v, v, 1f);

                foreach (var item in tran.FindChildren<Image>())
                {
                    item.color = new Color(v, v, v, 1f);
                }

            }, 1f, 0.5f, TotleTime);
        }
        else
        {
            LeanTween.moveLocalX(tran.gameObject, RightPosX, TotleTime);
            LeanTween.scale(tran.gameObject, MinScale, TotleTime);
            LeanTween.value(gameObject, (float v) =>
            {
                tran.FindChild<SkeletonGraphic>().color = new Color(v, v, v, 1f);

                foreach (var item in tran.FindChildren<Image>())
                {
                    item.color = new Color(v, v, v, 1f);
                }

            }, 1f, 0.5f, TotleTime);
        }
    }

    private void ProcessRight(Transform tran, bool gotoLeft)
    {
        if (gotoLeft)//向左滑动时
        {
            LeanTween.moveLocalX(tran.gameObject, CenterPosX, TotleTime);
            LeanTween.scale(tran.gameObject, MaxScale, TotleTime);

            LeanTween.value(gameObject, (float v) =>
            {
                tran.FindChild<SkeletonGraphic>().color = new Color(v, v, v, 1f);

                foreach (var item in tran.FindChildren<Image>())
                {
                    item.color = new Color(v, v, v, 1f);
                }

            }, 0.5f, 1f, TotleTime);
        }
        else
        {
            // 向右滑动时
            LeanTween.moveLocalX(tran.gameObject, RightRightPosX, 0.15f);
            LeanTween.scale(tran.gameObject, new Vector3(0f, 0f, 0f), 0.15f);
            LeanTween.delayedCall(gameObject, 0.15f, () =>
            {
                tran.localPosition = new Vector3(LeftPosX, 0f, 0f);

                LeanTween.scale(tran.gameObject, MinScale, 0.15f);
            });
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        StartCoroutine(OnDrag());
    }

    /// <summary>
    /// 没有进入的情况下,总是定位到 初级场的位置
    /// 点击启用初级场时,会顺序前进到有效位置
    /// 否则设置为显示级别的中场位置
    /// </summary>
    public void Move2CanEnterRoom(int room)
    {
        // Room 1 centers OrigianlItems[0], room 2 centers OrigianlItems[1] and room 3 centers
        // OrigianlItems[2], with the other two as neighbours in cyclic order; any other value
        // keeps the current order but still resets the pose below.
        switch (room)
        {
            case 1:
                Items[0] = OrigianlItems[2];
                Items[1] = OrigianlItems[0];
                Items[2] = OrigianlItems[1];
                break;
            case 2:
                Items[0] = OrigianlItems[0];
                Items[1] = OrigianlItems[1];
                Items[2] = OrigianlItems[2];
                break;
            case 3:
                Items[0] = OrigianlItems[1];
                Items[1] = OrigianlItems[2];
                Items[2] = OrigianlItems[0];
                break;
            default:
                break;
        }

        // Snaps without tweening to the same resting poses that moves end in: sides at ±400 with
        // MinScale and 0.5 grey, and the center at 0 with full scale and white.
        Items[0].localPosition = new Vector3(-400f, 0f, 0f);
        Items[0].FindChild<SkeletonGraphic>().color = new Color(0.5f, 0.5f, 0.5f, 1f);

        foreach (var item in Items[0].FindChildren<Image>())
        {
            item.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        Items[0].localScale = MinScale;


        Items[1].localPosition = new Vector3(0, 0, 0);
        Items[1].localScale = MaxScale;
        Items[1].FindChild<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
        foreach (var item in Items[1].FindChildren<Image>())
        {
            item.color = new Color(1f, 1f, 1f, 1f);
        }

        Items[2].localPosition = new Vector3(400, 0, 0);
        Items[2].localScale = MinScale;
        Items[2].FindChild<SkeletonGraphic>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        foreach (var item in Items[2].FindChildren<Image>())
        {
            item.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }

        /////更新特效
        ResetEffectState(Items);
    }

    private IEnumerator OnDrag()
    {
        bool isContinue = true;

        // Each frame while the left button is held, checks for a swipe; the first swipe triggers
        // one move and ends the loop.
        while (Input.GetMouseButton(0)&&isContinue==true)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Vector3.Distance(mousePos, mouseDownPos) > 5)  //认定位滑动操作,该操作路径大于5像素,则认为是滑动
            {
                // Dragging right calls GoRight and dragging left calls GoLeft; a purely vertical
                // drag keeps looping without a move.
                if (mousePos.x > mouseDownPos.x)   //mousePos  --> 鼠标位置键值  mouseDownPos  -->鼠标落下的位置键值
                {
                    GoRight();
                    isContinue = false;
                }
                else if (mousePos.x < mouseDownPos.x)
                {
                    GoLeft();
                    isContinue = false;
                }
            }
            yield return null;
        }

        if (isContinue)
        {
            //判断位点击操作,点击左右按钮
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // If no swipe happened before release, the release point counts as a tap. Taps more
            // than 200 units right of this transform bring the right item to center via GoLeft,
            // taps beyond 200 left use GoRight, and taps in between fire ClickItem.
            if (pos.x > transform.position.x + 200)
            {
                SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
                GoLeft();
            }
            else if(pos.x < transform.position.x -200)
            {
                SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
                GoRight();
            }else
            {
                //判断位点中,点中中间图片键值操作
                if(ClickItem!=null)
                {
                    SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
                    ClickItem(Items[1].transform.name);
                }
            }
        }
    }
}
