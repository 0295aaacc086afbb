/*
 * Logs the message, then spawns a MessageText from FXFactory if one exists, or else from
 * DialogFactory. It fills the tip through ShowText and schedules its return to that same factory.
 * With neither factory present, the tip is only logged.
 */
using UnityEngine;

/// <summary>
/// A short tip shown for TipSeconds in a MessageText from the current scene's factory (the fishing
/// FXFactory, else DialogFactory); it is always written to the log too.
/// </summary>
public static class GlobalTips
{
    private const float TipSeconds = 2f;

    public static void Show(string message)
    {
        Debug.Log("Tips: " + message);
        if (FXFactory.Instance != null)
        {
            Transform tip = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
            if (tip == null)
            {
                // If the pool returns nothing, the tip is not shown, but the message is already
                // logged.
                return;
            }
            ShowText(tip, message);
            // The factory is checked again when the call fires, since its Instance becomes null
            // once it is destroyed.
            LeanTween.delayedCall(tip.gameObject, TipSeconds, () =>
            {
                if (FXFactory.Instance != null)
                {
                    FXFactory.Instance.DeSpwan(tip);
                }
            });
        }
        else if (DialogFactory.Instance != null)
        {
            Transform tip = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MessageText);
            if (tip == null)
            {
                return;
            }
            ShowText(tip, message);
            LeanTween.delayedCall(tip.gameObject, TipSeconds, () =>
            {
                if (DialogFactory.Instance != null)
                {
                    DialogFactory.Instance.DeSpwan(tip);
                }
            });
        }
    }

    private static void ShowText(Transform tip, string message)
    {
        MessageText text = tip.GetComponent<MessageText>();
        // A tip without MessageText shows no text but is still despawned after the delay.
        if (text != null)
        {
            text.Show(message);
        }
    }
}
