/*
 * Shows a text message under RootCanvas, keeping its local layout, except during the fishing mini
 * game, and hands itself to FXFactory when hidden.
 */
using System;
using UnityEngine;

public class MessageText : MonoBehaviour
{
    public UnityEngine.UI.Text ContentText;

    public void Show(String message)
    {
        ContentText.text = message;
        var root = GameObject.Find("RootCanvas");
        if (root != null && !SoundControler.Instance.IsFishingMiniGame)
        {
            this.transform.SetParent(root.transform, false);
        }
    }

    public void Hidden()
    {
        FXFactory.Instance.DeSpwan(this.transform);
    }
}
