/*
 * A dialog whose Go button closes it and then does one of two things. On the listed pages it opens
 * the license-check dialog through whichever factory singleton exists; on other pages it leaves
 * the current game through its controller. Each chain tests singletons in a fixed order and acts
 * only on the first non-null one. If none exists, only Close happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Addiction : DialogBase
{
    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {

    }
    private bool IsNotInMiniGame
    {
        get
        {
            // True only when CurrentPage is one of these six pages, MainPage included; on any
            // other page the Go button takes the exit branch.
            bool result = (SceneControler.CurrentPage == SceneControler.PageEnum.GamePage ||
                SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP ||
                SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame ||
                SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger ||
                SceneControler.CurrentPage == SceneControler.PageEnum.BoomHappyGame ||
                SceneControler.CurrentPage == SceneControler.PageEnum.MainPage);
            return result;
        }
    }
    public void OnGoButtonClicked()
    {
        // Close runs before either branch, so the dialog is gone even when no singleton matches.
        Close();
        if (IsNotInMiniGame)
        {
            // Order matters: if several factories are alive at once, only the first in this list
            // spawns CheckUserLisence.
            if (BullFightFactory.Instance != null)
            {
                BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (RBWarFactory.Instance != null)
            {
                RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (SlotMachineFactory.Instance != null)
            {
                SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (CenterWarFactory.Instance != null)
            {
                CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (LotteryDialog.Instance != null)
            {
                LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.CheckUserLisence);
            }
            else if (FriutMachineFactory.Instance != null)
            {
                FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (DialogFactory.Instance != null)
            {
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CheckUserLisence);
            }
            else if (WaterSlotDialog.Instance != null)
            {
                WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.CheckUserLisence);
            }
        }
        else
        {
            // Each game leaves through its own entry point: Exit for some controllers,
            // OnReturnButtonClicked for others.
            if (BullFight.Instance != null)
            {
                BullFight.Instance.Exit();
            }
            else if (RBWarControler.Instance != null)
            {
                RBWarControler.Instance.Exit();
            }
            else if (SlotMachineControl.Instance != null)
            {
                SlotMachineControl.Instance.Exit();
            }
            else if (CenterWarControler.Instance != null)
            {
                CenterWarControler.Instance.OnReturnButtonClicked();
            }
            else if (LotteryDialog.Instance != null)
            {
                Lottery.Instance.OnReturnButtonClicked();
            }
            else if (WaterSlotControler.Instance != null)
            {
                WaterSlotControler.Instance.OnReturnButtonClicked();
            }
            else if (FriutMachineFactory.Instance != null)
            {
                // The fruit machine gets no controller call here; a SceneTransition prefab is
                // spawned and sent to MainPage instead.
                Transform trans = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.SceneTransition);
                trans.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
            }
        }
    }
}
