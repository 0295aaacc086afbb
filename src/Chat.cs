/*
 * Chat panel that sends the input text through GameControler and returns itself to the FXFactory
 * pool, either after sending or on close.
 */
using EnhancedUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    public EnhancedScroller Scroller;
    public InputField InputText;

    private const float ItemHeight = 100f;

    public void OnSendButtonClicked()
    {
        GameControler.Instance.SendChatMessage(InputText.text, false);
        FXFactory.Instance.DeSpwan(transform);
    }

    public void Refresh(List<ChatData> data)
    {
        // Refresh clears the input, reloads every message as a fixed 100-unit row, then jumps to
        // index data.Count, the end of the list.
        InputText.text = string.Empty;
        List<object> list = Utility.ToObjects(data);
        Scroller.Reload(list, ItemHeight, 0f);

        Scroller.JumpToIndex(data.Count);
    }

    public void OnCloseButtonClicked()
    {
        FXFactory.Instance.DeSpwan(transform);
    }
}
