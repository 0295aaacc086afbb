/*
 * Base class for prop-button skills. The constructor routes the button's clicks to
 * OnButtonClicked, and subclasses handle clicks and server notices. Shared helpers pick the fish
 * under the pointer, animate the cooldown on the button, keep the diamond counts in step with the
 * server and offer the diamond shop.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System;

public abstract class SkillControlBase
{
    public enum SkillEnum { Frozen = 2 } // item id, as DropTypeEnum.Frozen
    protected PropButton _propButton;
    public SkillControlBase(PropButton propButton)
    {
        _propButton = propButton;
        propButton.OnClickHandler = OnButtonClicked;
    }

    public abstract void OnButtonClicked();
    public abstract void OnServerNotify(JsonObject json);

    public virtual bool HandlePointerDown()
    {
        return false;
    }

    public virtual void OnCDCompleted()
    {

    }

    public bool IsInProgress
    {
        get
        {
            return _propButton.IsInProgress;
        }
    }

    /// <summary>
    /// Returns the fish whose collider on the Fish layer is under the pointer. If there is none, it
    /// returns the pooled fish nearest in 2D, or null when the pool is empty.
    /// </summary>
    protected Fish GetSelectedFish()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos = new Vector3(pos.x, pos.y, 0);

        var Cllider = Physics2D.OverlapPoint(new Vector2(pos.x, pos.y), 1 << LayerMask.NameToLayer("Fish"));
        Fish fish = null;
        if (Cllider != null)
        {
            fish = Cllider.transform.gameObject.GetComponent<Fish>();
        }
        else
        {
            float minDistance = float.MaxValue;
            foreach (var f in FishFactory.Instance.FishPool)
            {
                float distance = Vector2.Distance(f.Value.transform.position, pos);//这里确实需要用Vector2,用Vector3会导致小鱼经常锁不到
                if (distance < minDistance)
                {
                    minDistance = distance;
                    fish = f.Value;
                }
            }
        }
        return fish;
    }

    /// <summary>
    /// Each frame, progress = (now - start) / (end - start), and the button shows 1 - progress. For
    /// example, with start 0, end 10000 and now 2500, progress is 0.25 and the button shows 0.75.
    /// OnCDCompleted runs once progress reaches 1.
    /// </summary>
    protected IEnumerator Display_CD_Progress(long startTime, long endTime)
    {
        float progress = 0;
        while (progress < 1)
        {
            long totleTime = endTime - startTime;
            long passTime = TimeStampManager.Now - startTime;
            progress = passTime * 1.0f / totleTime;
            _propButton.Progress = 1 - progress;
            yield return null;
        }
        OnCDCompleted();
    }

    /// <summary>
    /// Compares the server's diamond total with the cannon's local value to tell who used the
    /// skill.
    /// </summary>
    protected void SynchronousDiamondInfo(Cannon cannon, long diamond)
    {
        if (cannon.Diamond == diamond)
        {
            //说明是自己主动打的，数量已经提前扣了，这里只需要减道具数量
            if (cannon.IsMe)
            {
                _propButton.Count--;
            }
        }
        else
        {
            //说明是别人打的，数量还没处理，这里需要在减
            cannon.Diamond = diamond;
        }
    }

    /// <summary>
    /// Same check as SynchronousDiamondInfo, but the value is stored in RoleConfig.jewel, and for
    /// this player's own cannon also in PlayerInfo.jewel.
    /// </summary>
    protected void BPSynchronousDiamondInfo(Cannon cannon, long diamond)
    {
        if (cannon.Diamond == diamond)
        {
            //说明是自己主动打的，数量已经提前扣了，这里只需要减道具数量
            if (cannon.IsMe)
            {
                _propButton.Count--;
            }
        }
        else
        {
            //说明是别人打的，数量还没处理，这里需要在减
            cannon.RoleConfig.jewel = diamond;
            if (cannon.IsMe)
            {
                Global.Instance.PlayerInfo.jewel = cannon.RoleConfig.jewel = diamond;
            }
        }
    }

    /// <summary>
    /// The callback opens the shop on the diamond tab whatever bool the message box passes back.
    /// </summary>
    protected void ShowShopDialog()
    {
        MessageBox.ShowDialog(Word.TooPoorOnDiamond, MessageBox.StyleEnum.OK, (bool isOK) =>
        {
            Global.Instance.Context = Global.ShopBarType.DIAMOND;
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
        });
    }
}
