/*
 * Shows a speech bubble for a speaker. SetSpeakerInfo sets the text and rebuilds the background
 * layout at once so it fits. Update returns the bubble to FishSpeakFactory after about 3 s, and
 * OnDispose resets the text and timer for reuse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 捕捞玩法的人物说话控制
/// </summary>
public class FishSpeakerControl : MonoBehaviour 
{
    public RectTransform BackGround;

    public Text SpeakText;

    private float Timer = 3;

    public bool isLive = true;

    public void SetSpeakerInfo(string content)
    {
        SpeakText.text = content;
        LayoutRebuilder.ForceRebuildLayoutImmediate(BackGround);
    }

    private void Update()
    {
        if (Timer >= 0)
        {
            Timer -= Time.deltaTime;
        }
        else
        {
            FishSpeakFactory.Instance.DeSpwan(transform);
        }
    }

    /// <summary>
    /// 捕捞对象置空
    /// </summary>
    public void OnDispose()
    {
        isLive = true;
        SpeakText.text = String.Empty;
        Timer = 3;
    }

}
