/*
 * Base class for dialogs. Create resets flags, registers events and then calls the subclass
 * OnCreate; Dispose clears IsShowing and calls OnDispose after the base cleanup. Close reactivates
 * any stored parent and hands this object back to every dialog factory that currently exists.
 * IsShowCrazyLoading masks the dialog and shows a loading overlay spawned from a factory; hiding
 * it removes the overlay and plays the open animation.
 */
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public abstract class DialogBase : WorldBehaviour
{
    [HideInInspector]
    public Transform ParentTransForm;
    public DialogFactory.PrefabTypeEnum? Parent = null;
    private bool _hasPay;
	private bool _isShowing;
    /// <summary>
    /// Optional action run when the loading overlay times out, before the dialog closes; it is
    /// cleared after it runs.
    /// </summary>
    public GenericDelegate CrazyLoadingTimeOutHandler;

    public GameObject Title;
    #region Common
    public bool HasPay
    {
        get
        {
            return _hasPay;
        }
        set
        {
            _hasPay = value;
        }
    }

	/// <summary>
	/// Set true by Create and false by Dispose.
	/// </summary>
	public bool IsShowing {
		get {
			return _isShowing;
		}
		set {
			_isShowing = value;
		}
	}

    /// <summary>
    /// Flags are reset and RegisterEvent runs before OnCreate, so subclass setup sees HasPay false
    /// and IsShowing true.
    /// </summary>
    public void Create()
    {
        HasPay = false;
        IsShowing = true;

        RegisterEvent();

        OnCreate();
    }

    protected abstract void OnCreate();

    /// <summary>
    /// The base cleanup runs before OnDispose, so subclass teardown happens last.
    /// </summary>
    public override void Dispose()
    {
        IsShowing = false;
        base.Dispose();
        OnDispose();
    }

    protected abstract void OnDispose();

    /// <summary>
    /// Every factory instance that exists receives DeSpwan, not just the first one, because these
    /// checks are separate ifs rather than an else-if chain.
    /// </summary>
    public virtual void Close()
    {
        if (ParentTransForm != null)
        {
            ParentTransForm.gameObject.SetActive(true);
            ParentTransForm = null;
        }
        if (DiceFactory.Instance != null)
        {
            DiceFactory.Instance.DeSpwan(transform);
        }
        if (BullFightFactory.Instance != null)
        {
            BullFightFactory.Instance.DeSpwan(this.transform);
        }
        if (LotteryDialog.Instance != null)
        {
            LotteryDialog.Instance.DeSpwan(this.transform);
        }
        if (SlotMachineFactory.Instance != null)
        {
            SlotMachineFactory.Instance.DeSpwan(this.transform);
        }
        if (RBWarFactory.Instance != null)
        {
            RBWarFactory.Instance.DeSpwan(this.transform);
        }
        if (CenterWarFactory.Instance != null)
        {
            CenterWarFactory.Instance.DeSpwan(this.transform);
        }
        if (FriutMachineFactory.Instance != null)
        {
            FriutMachineFactory.Instance.DeSpawn(this.transform);
        }
        if (WaterSlotDialog.Instance != null)
        {
            WaterSlotDialog.Instance.DeSpwan(this.transform);
        }
        if (DialogFactory.Instance != null)
        {
            DialogFactory.Instance.DeSpwan(this.transform);
        }
    }
    /// <summary>
    /// An empty override, so dialogs ignore this system reward event unless they override it again.
    /// </summary>
    protected override void onPlayerSysReward(JsonObject json)
    {

    }
    #endregion

    private bool _isShowCrazyLoading;
    private Transform _crazyLoading;
    /// <summary>
    /// true masks the dialog, hides Title and spawns an overlay. false acts only when an overlay
    /// exists: it removes the overlay, unmasks, restores Title and starts DialogOpenAnimation.
    /// </summary>
    protected bool IsShowCrazyLoading
    {
        get
        {
            return _isShowCrazyLoading;
        }
        set
        {
            if (value == true)
            {
                GetComponent<Mask>().enabled = true;

                if (Title != null)
                {
                    Title.SetActive(false);
                }

                // The overlay comes from the first factory found in this order, falling back to
                // DialogFactory.
                if (BullFightFactory.Instance != null)
                {
                    _crazyLoading = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.CrazyLoading);
                }
                else if (RBWarFactory.Instance != null)
                {
                    _crazyLoading = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.CrazyLoading);
                }
                else if (LotteryDialog.Instance != null)
                {
                    _crazyLoading = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.CrazyLoading);
                }
                else if (WaterSlotDialog.Instance != null)
                {
                    _crazyLoading = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.CrazyLoading);
                }
                else if (CenterWarFactory.Instance != null)
                {
                    _crazyLoading = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CrazyLoading);
                }
                else if (SlotMachineFactory.Instance != null)
                {
                    _crazyLoading = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.CrazyLoading);
                }
                else if (FriutMachineFactory.Instance != null)
                {
                    _crazyLoading = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.CrazyLoading);
                }
                else
                {
                    _crazyLoading = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CrazyLoading);
                }


                // On timeout, the optional handler runs and is cleared so it cannot run twice, and
                // then the dialog closes.
                _crazyLoading.GetComponent<CrazyLoading>().TimeOutHandler = new GenericDelegate(() =>
                {
                    if (CrazyLoadingTimeOutHandler != null)
                    {
                        CrazyLoadingTimeOutHandler();
                        CrazyLoadingTimeOutHandler = null;
                    }
                    Close();
                });
            }
            else
            {
                // Hiding without an overlay changes nothing but the stored flag, so the open
                // animation plays once per overlay shown.
                if (_crazyLoading != null)
                {
                    // As in Close, the overlay is handed to every factory that exists.
                    if (BullFightFactory.Instance != null)
                    {
                        BullFightFactory.Instance.DeSpwan(_crazyLoading);
                    }
                    if (LotteryDialog.Instance != null)
                    {
                        LotteryDialog.Instance.DeSpwan(_crazyLoading);
                    }

                    if (SlotMachineFactory.Instance != null)
                    {
                        SlotMachineFactory.Instance.DeSpwan(_crazyLoading);
                    }
                    if (RBWarFactory.Instance != null)
                    {
                        RBWarFactory.Instance.DeSpwan(_crazyLoading);
                    }
                    if (WaterSlotDialog.Instance != null)
                    {
                        WaterSlotDialog.Instance.DeSpwan(_crazyLoading);
                    }
                    if (CenterWarFactory.Instance != null)
                    {
                        CenterWarFactory.Instance.DeSpwan(_crazyLoading);
                    }

                    if (FriutMachineFactory.Instance != null)
                    {
                        FriutMachineFactory.Instance.DeSpawn(_crazyLoading);
                    }

                    if (DialogFactory.Instance != null)
                    {
                        DialogFactory.Instance.DeSpwan(_crazyLoading);
                    }
                    GetComponent<Mask>().enabled = false;

                    if (Title != null)
                    {
                        Title.SetActive(true);
                    }
                    // The dialog's open animation starts only here, after the overlay has been
                    // removed.
                    GetComponent<DialogOpenAnimation>().Begin();
                    _crazyLoading = null;
                }
            }
            // The flag is stored last, after the visual changes for either value.
            _isShowCrazyLoading = value;
        }
    }
}
