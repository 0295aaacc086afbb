using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war feed of the latest bets.
/// One line a bet, newest last, at most MaxCount lines, e.g. "alice gave his warrior 小还丹, power +100000".
/// </summary>
public class CenterWarPlayerMultiRecord : MonoBehaviour
{
    public Text RecordText;

    private const int MaxCount = 5;
    private readonly List<string> _records = new List<string>();

    public void PushMessage(S_CenterWarRefreshMulti info)
    {
        if (info == null)
        {
            return;
        }
        int chipIndex = CenterWarControler.TypeMultiMap.IndexOf((int)info.multi);
        string chipName = chipIndex >= 0 && chipIndex < Word.CenterWarChipName.Count ? Word.CenterWarChipName[chipIndex] : Word.UnKonwCenterWarMultiChatFormat;
        _records.Add(string.Format(Word.CenterWarMultiChatFormat, info.nickname, chipName, Utility.ConvertNumber2String(info.multi)));
        if (_records.Count > MaxCount)
        {
            _records.RemoveAt(0);
        }
        RecordText.text = string.Join("\n", _records);
    }

    public void Clear()
    {
        _records.Clear();
        RecordText.text = string.Empty;
    }
}
