/*
 * Drives how a pooled fish looks and turns. InitFish sets the sorting orders for the body, the
 * shadow, the adorner and the one-net effect, then sets the status to Normal. The FishStatus
 * setter is the single place where a status change turns into visuals: dying animations, a fade
 * when leaving, a hurt tint and a frozen pause. ProcessShadow moves the shadow against the fish's
 * heading. SetRotation turns and mirrors the body by ForbitType and Toward, and takes the seat
 * flip into account. The one-net effect is spawned once and kept in _OneNet across later InitFish
 * calls.
 */
using UnityEngine;

public class NormalFish : Fish
{
    /// <summary>
    /// Chooses how SetRotation turns FishBody: Horizontal snaps it to ±90 degrees, NoMatter uses
    /// the base rotation, and Vertical leaves the body unturned so only the mirroring applies.
    /// Vertical also forces the first shadow placement in ProcessShadow.
    /// </summary>
    public enum ForbitTypeEnum
    {
        NoMatter = 0,
        Horizontal = 1,//水平
        Vertical = 2//垂直
    }

    /// <summary>
    /// Tells which way the sprite art faces, so SetRotation can mirror Render and Shadow on x when
    /// the fish swims the other way. NoMatter never mirrors.
    /// </summary>
    public enum TowardTypeEnum
    {
        NoMatter = 0,
        FaceRight = 1,
        FaceLeft = 2
    }

    public ForbitTypeEnum ForbitType;
    public bool? IsFaceRight = null;
    public TowardTypeEnum Toward;

    /// <summary>
    /// 动画
    /// </summary>
    public Transform FishBody;

    /// <summary>
    /// 渲染层，包含羽毛动画，字母，特效
    /// </summary>
    public Transform Render;

    /// <summary>
    /// 影子
    /// </summary>
    public Transform Shadow;

    /// <summary>
    /// Shown only for crystal types 233 to 236 and hidden once the fish starts dying.
    /// </summary>
    public GameObject Adorner;

    /// <summary>
    /// Drawn one sorting step above the body when the adorner is shown.
    /// </summary>
    public SpriteRenderer BubbleRender;

    public SpriteRenderer CrystalRender;

    /// <summary>
    /// 锁定一次网特效
    /// </summary>
    Transform _OneNet;

    /// <summary>
    /// Uses Animator.speed only when both Render and Shadow have an Animator. Otherwise it sets
    /// WebpFrameAnimation.SpeedMulti on both. The code uses 0 to freeze, 1 for normal speed and 10
    /// to struggle.
    /// </summary>
    private float AnimationSpeedMulti
    {
        set
        {
            Animator RenderAnimator = Render.GetComponent<Animator>();
            Animator ShadowAnimator = Shadow.GetComponent<Animator>();
            if (ShadowAnimator == null || RenderAnimator == null)
            {
                Render.GetComponent<WebpFrameAnimation>().SpeedMulti = value;
                Shadow.GetComponent<WebpFrameAnimation>().SpeedMulti = value;
            }
            else
            {
                RenderAnimator.speed = value;
                ShadowAnimator.speed = value;
            }
        }
    }

    /// <summary>
    /// 是否有底盘，比如贝壳鱼
    /// </summary>
    private bool HaveDiPan
    {
        // A fish counts as having a base if it is the boss type or its shadow has children. Such a
        // fish gets a coloured shadow instead of a dark translucent one, and ProcessShadow never
        // moves it.
        get
        {
            if (FishConfig.Type == ConfigManager.GameConfig.BossFishType)
            {
                return true;
            }
            else if (Shadow.childCount > 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// An ordinary shadow is drawn black at this fraction of the current alpha. For example, alpha
    /// 0.5 during a fade gives a shadow alpha of 0.2.
    /// </summary>
    private const float ShadowAlpha = 0.4f;

    #region 影子坐标计算用
    /// <summary>
    /// Starts at Vector3.one so that the first ProcessShadow call with any real rotation recomputes
    /// the offset. After that it holds the last euler angles, so the offset is recomputed only when
    /// they change.
    /// </summary>
    Vector3 _preShadowAngle = Vector3.one;
    #endregion

    #region 鱼重载的方法
    /// <summary>
    /// Runs when the fish is set up. Sorting orders must be set before the status change at the
    /// end, because RenderRestore only recolours and never re-sorts.
    /// </summary>
    protected override void InitFish()
    {
        base.InitFish();
        int sortOrder;
        int sortShadowOrder;
        // The body order goes to Render, and the shadow order goes to the shadow and its base
        // children. The bubble and crystal use the body order plus 1, and the one-net effect uses
        // the shadow order minus 1, so it draws under the shadow.
        GetSortOrder(out sortOrder, out sortShadowOrder);
        Render.GetComponent<SpriteRenderer>().sortingLayerName = "Fish";
        Render.GetComponent<SpriteRenderer>().sortingOrder = sortOrder;

        Shadow.GetComponent<SpriteRenderer>().sortingOrder = sortShadowOrder;

        if (Adorner != null)
        {
            // Crystal types 233 through 236 show the adorner, and GetCrystalSprite picks the
            // crystal sprite from the same value. Any other type hides the adorner.
            if (_actionConfig.CrystalType >= 233 && _actionConfig.CrystalType <= 236)
            {
                Adorner.SetActive(true);
                if (BubbleRender != null)
                {
                    BubbleRender.sortingLayerName = "Fish";
                    BubbleRender.sortingOrder = sortOrder + 1;
                }
                if (CrystalRender != null)
                {
                    CrystalRender.sortingLayerName = "Fish";
                    CrystalRender.sortingOrder = sortOrder + 1;
                    CrystalRender.sprite = GetCrystalSprite(_actionConfig.CrystalType);

                }
            }
            else
            {
                Adorner.SetActive(false);
            }
        }

        // Base pieces under the shadow share the shadow's order so they draw as one layer.
        if (Shadow.childCount > 0)
        {
            var childRender = Shadow.FindChildren<SpriteRenderer>();
            foreach (var c in childRender)
            {
                c.sortingLayerName = "Fish";
                c.GetComponent<SpriteRenderer>().sortingOrder = sortShadowOrder;
            }
        }

        // The effect is spawned only when _OneNet is null and is reused afterwards. SetParent with
        // false keeps its local transform. The colour is reset to opaque white because
        // SetRenderAlpha may have faded it to 0 during an earlier life.
        if (ActionConfig.IsOneNet)
        {
            if (_OneNet == null)
            {
                _OneNet = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.OneNet);
            }
            _OneNet.gameObject.SetActive(true);
            _OneNet.transform.SetParent(transform, false);
            _OneNet.GetComponent<SpriteRenderer>().sortingLayerName = "Fish";
            _OneNet.GetComponent<SpriteRenderer>().sortingOrder = sortShadowOrder - 1;
            _OneNet.GetComponent<SpriteRenderer>().color = Color.white;
        }
        else if (_OneNet != null)
        {
            _OneNet.gameObject.SetActive(false);
        }
        // The setter only acts on a change, so RenderRestore runs here only if the previous status
        // was something else.
        FishStatus = FishStatusEnum.Normal;
    }

    public override FishStatusEnum FishStatus
    {
        get
        {
            return base.FishStatus;
        }
        set
        {
            // Setting the same value again does nothing, so no branch below runs twice in a row
            // for one status.
            if (_FishStatus != value)
            {
                _FishStatus = value;
                // Die despawns the fish at once, with no fade.
                if (value == FishStatusEnum.Die)
                {
                    DeSpwan();
                }
                else if (value == FishStatusEnum.Dying && !_hasBeenKilled)
                {
                    IsRenderHurt = false;
                    _hasBeenKilled = true;
                    PlayLastWord();
                    if (Adorner != null)
                    {
                        Adorner.SetActive(false);
                    }
                    switch (FishConfig.DyingWay)
                    {
                        case 0:
                            FadeOut();
                            break;
                        case 1:
                            Struggle();
                            break;
                        case 2:
                            BounsFishDie();
                            break;
                    }
                }
                else if (value == FishStatusEnum.Leaving)
                {
                    _FishStatus = value;
                    // Fades every part from alpha 1 to 0 over FishLeaveScreenMaxTime. When the
                    // fade ends, the status is set to Die, and that branch despawns the fish.
                    LeanTween.value(gameObject, v =>
                    {
                        SetRenderAlpha(v);
                    }, 1, 0, ConfigManager.GameConfig.FishLeaveScreenMaxTime).onComplete = () =>
                    {
                        FishStatus = FishStatusEnum.Die;
                        DeSpwan();
                    };
                }
                else if (value == FishStatusEnum.Normal)
                {
                    RenderRestore();
                }
                else
                {
                    // Any other status is read as bit flags. The Hurt bit tints the body and the
                    // Forzen bit pauses the animation, so Hurt combined with Forzen gives both
                    // effects.
                    if ((value & FishStatusEnum.Hurt) == FishStatusEnum.Hurt)
                    {
                        IsRenderHurt = true;
                    }
                    else
                    {
                        IsRenderHurt = false;
                    }
                    if ((value & FishStatusEnum.Forzen) == FishStatusEnum.Forzen)
                    {
                        RenderFrozen();
                    }
                    else
                    {
                        RenderUnFrozen();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops the animation and pauses the one-net effect's spin while the effect is shown.
    /// </summary>
    protected virtual void RenderFrozen()
    {
        AnimationSpeedMulti = 0;
        if (_OneNet != null && _OneNet.gameObject.activeSelf)
        {
            _OneNet.GetComponent<AutoRotation>().IsPause = true;
        }
    }

    protected virtual void RenderUnFrozen()
    {
        AnimationSpeedMulti = 1;
        if (_OneNet != null && _OneNet.gameObject.activeSelf)
        {
            _OneNet.GetComponent<AutoRotation>().IsPause = false;
        }
    }

    /// <summary>
    /// Sets the same alpha on the body, the base pieces, the active one-net effect, the bubble and
    /// the crystal. Only an ordinary shadow stays black and is scaled by ShadowAlpha.
    /// </summary>
    protected virtual void SetRenderAlpha(float alpha)
    {
        Render.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        if (HaveDiPan)
        {
            if (Shadow.childCount > 0)
            {
                var DiPans = Shadow.FindChildren<SpriteRenderer>();
                foreach (var d in DiPans)
                {
                    d.color = new Color(1f, 1f, 1f, alpha);
                }
            }
            else
            {
                Shadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            }
        }
        else
        {
            Shadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, alpha * ShadowAlpha);
        }

        if (_OneNet != null && _OneNet.gameObject.activeSelf)
        {
            _OneNet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        }

        if (BubbleRender != null)
        {
            BubbleRender.color = new Color(1, 1, 1, alpha);
        }

        if (CrystalRender != null)
        {
            CrystalRender.color = new Color(1, 1, 1, alpha);
        }
    }



    /// <summary>
    /// Write-only. It replaces the body colour outright, so it also resets any alpha a fade has
    /// set.
    /// </summary>
    protected virtual bool IsRenderHurt
    {
        set
        {
            if (value)
            {
                Render.GetComponent<SpriteRenderer>().color = ConfigManager.GameConfig.HurtColor;
            }
            else
            {
                Render.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Undoes the hurt, fade and frozen effects: all parts go back to opaque white, an ordinary
    /// shadow goes back to black at ShadowAlpha, and the animation speed returns to 1.
    /// </summary>
    protected virtual void RenderRestore()
    {
        Render.GetComponent<SpriteRenderer>().color = Color.white;
        if (HaveDiPan)
        {
            if (Shadow.childCount > 0)
            {
                var DiPans = Shadow.FindChildren<SpriteRenderer>();
                foreach (var d in DiPans)
                {
                    d.color = Color.white;
                }
            }
            else
            {
                Shadow.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
        else
        {
            Shadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, ShadowAlpha);
        }
        AnimationSpeedMulti = 1;
        if (BubbleRender != null)
        {
            BubbleRender.color = Color.white;
        }

        if (CrystalRender != null)
        {
            CrystalRender.color = Color.white;
        }
    }

    /// <summary>
    /// Over 1 second the alpha falls from 1 to 0 while the fish turns up to 120 degrees past its
    /// starting angle. For example, at v = 0.5 it is half transparent and turned 60 degrees.
    /// </summary>
    void FadeOut()
    {
        float angle = transform.eulerAngles.z;
        LeanTween.value(gameObject, v =>
        {
            SetRenderAlpha(v);
            Utility.SetRotation(transform, angle + (1 - v) * 120f);
        }, 1, 0, 1);
    }

    /// <summary>
    /// Only speeds up the animation tenfold. It does not fade the fish or change its status.
    /// </summary>
    void Struggle()
    {
        AnimationSpeedMulti = 10f;
    }
    /// <summary>
    /// Fish with a base keep their shadow where it is. Otherwise the shadow is shown only when FX
    /// is on, and it is set opposite the heading: x = -sin(z)·offset.x·size.x and y =
    /// -cos(z)·offset.y·size.y. For example, at z = 0 it sits straight below, and at z = 90 it sits
    /// to the left.
    /// </summary>
    protected override void ProcessShadow()
    {
        if (HaveDiPan) return;
        Shadow.gameObject.SetActive(Setting.IsFXOpen);
        if (Setting.IsFXOpen)
        {
            var angles = transform.eulerAngles;
            if (_preShadowAngle != angles
                || (ForbitType == ForbitTypeEnum.Vertical && Shadow.localPosition == Vector3.zero))//因为影子有个随机，需要初始化一次，所以这里需要有个判断
            {
                Vector3 pos = Vector3.zero;
                pos.x -= Mathf.Sin(angles.z * Mathf.Deg2Rad) * ShadowOffset.x * FishConfig.FishSize.x;
                pos.y -= Mathf.Cos(angles.z * Mathf.Deg2Rad) * ShadowOffset.y * FishConfig.FishSize.y;
                Shadow.localPosition = pos;
                _preShadowAngle = angles;
            }
        }
    }
    /// <summary>
    /// For Horizontal, a non-negative angle sets the body to 90 degrees and a negative one to -90.
    /// Each gets 180 added when the seat is flipped, so angle 30 gives 90, or 270 on a flipped
    /// seat.
    /// </summary>
    protected override void SetRotation(float angle)
    {
        if (ForbitType == ForbitTypeEnum.Horizontal)//水平旋转
        {
            float faceRight = SelfSeatCalibration.Instance.NeedFlipSeat ? 180 : 0;
            if (angle >= 0)
            {
                Utility.SetRotation(FishBody, faceRight + 90);
            }
            else
            {
                Utility.SetRotation(FishBody, faceRight - 90);
            }
        }
        else if (ForbitType == ForbitTypeEnum.NoMatter)//不管方向
        {
            base.SetRotation(angle);
        }

        // Without a seat flip, a FaceRight fish is mirrored for angles of 0 or more and a FaceLeft
        // fish for negative angles. A flipped seat swaps the two cases. For example, FaceLeft at
        // -10 on an unflipped seat gets scale.x = -1.
        Vector2 scale = new Vector2(1, 1);
        if (SelfSeatCalibration.Instance.NeedFlipSeat)
        {
            if ((Toward == TowardTypeEnum.FaceRight && angle < 0) || (Toward == TowardTypeEnum.FaceLeft && angle >= 0))
                scale.x = -1;
        }
        else
        {
            if ((Toward == TowardTypeEnum.FaceRight && angle >= 0) || (Toward == TowardTypeEnum.FaceLeft && angle < 0))
                scale.x = -1;
        }
        Render.localScale = scale;
        Shadow.localScale = scale;
    }
    #endregion
}
