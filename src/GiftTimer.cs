using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown on a Text until a timed gift is available again; shows HH:mm:ss, empty once it is due.
/// </summary>
public class GiftTimer : MonoBehaviour
{
    private Text _text;
    private float _endTime;

    /// <summary>
    /// seconds: time left until the gift, as the server sends it (0 or less means available).
    /// </summary>
    public void SetCountdownTimer(double seconds)
    {
        _text = GetComponent<Text>();
        _endTime = Time.realtimeSinceStartup + (float)Math.Max(0, seconds);
        Refresh();
    }

    private void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (_text == null)
            return;
        float left = _endTime - Time.realtimeSinceStartup;
        _text.text = left > 0 ? TimeSpan.FromSeconds(Math.Ceiling(left)).ToString(@"hh\:mm\:ss") : string.Empty;
    }
}
