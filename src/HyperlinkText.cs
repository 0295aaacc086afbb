using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text that may hold <a href=URL>...</a> links (mail bodies); clicking it opens the first link.
/// </summary>
public class HyperlinkText : Text
{
    public void OnHyperlinkClick()
    {
        Match match = Regex.Match(text ?? string.Empty, "<a href=[\"']?([^\"'>\\s]+)[\"']?>");
        if (match.Success)
        {
            Application.OpenURL(match.Groups[1].Value);
        }
    }
}
