/*
 * Drives a dice betting panel around a fixed ladder of six chip values, where a chip's position
 * gives its prefab type, its highlight image and the money one bet adds. Init shows the player's
 * money and bet limit, then selects the largest chip strictly below that money, or the first chip
 * if none is. Setting SelfMoney also writes the amount into the global player record when one
 * exists. CurrentBet and SelfMoney keep their labels in step. GetChipsByMoney breaks an amount
 * into chips greedily.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceMultiArea : MonoBehaviour
{
    public Text CurrentBetText;
    public Text SelfMoneyText;
    public Text MaxBetLimit;
    public List<Image> SelectedImages;
    /// <summary>
    /// Ascending chip values; an entry's index doubles as its PrefabTypeEnum value and as its index
    /// in SelectedImages.
    /// </summary>
    private readonly List<long> MultiIndexMoneyMap = new List<long>()
    {
        {1000},
        {5000},
        {10000},
        {100000},
        {500000},
        {1000000},
    };

    private int _selectedChip;
    private long _currentBet;
    private long _selfMoney;

    public DiceFactory.PrefabTypeEnum GetChipTypeByMoney(long money)
    {
        // Only exact chip values are accepted: 5000 gives type 1, while 6000 throws.
        if (!MultiIndexMoneyMap.Contains(money))
            throw new UnityException();
        return (DiceFactory.PrefabTypeEnum)MultiIndexMoneyMap.IndexOf(money);
    }

    private int SelectedChip
    {
        get { return _selectedChip; }
        set
        {
            _selectedChip = value;

            foreach (Image image in SelectedImages)
                image.gameObject.SetActive(false);
            // Hides every highlight first so only the chosen one stays visible; an index past the
            // end of SelectedImages throws.
            SelectedImages[value].gameObject.SetActive(true);
        }
    }

    public long SelectedChipMoney { get { return MultiIndexMoneyMap[SelectedChip]; } }

    public long CurrentBet
    {
        get { return _currentBet; }
        set
        {
            _currentBet = value;
            CurrentBetText.text = Utility.ConvertNumber2String(value);
        }
    }

    public long SelfMoney
    {
        get
        {
            return _selfMoney;
        }
        set
        {
            this._selfMoney = value;
            if (Global.Instance != null)
            {
                if (Global.Instance.PlayerInfo != null)
                {
                    Global.Instance.PlayerInfo.money = value;
                }
            }
            SelfMoneyText.text = Utility.ConvertNumber2String(value);
        }
    }

    public void OnSelectedChanged(int index)
    {
        SelectedChip = index;
    }

    public void Init(long money, long limit)
    {
        SelfMoney = money;
        MaxBetLimit.text = string.Format(Word.DiceMaxBetLimit, Utility.ConvertNumber2String(limit));
        SelectedChip = 0;
        // Scans from the largest chip down: money 20000 picks 10000 (index 2), while money exactly
        // 1000 keeps index 0 because the test is strict.
        for (int i = MultiIndexMoneyMap.Count - 1; i >= 0; i--)
        {
            if (money > MultiIndexMoneyMap[i])
            {
                SelectedChip = i;
                break;
            }
        }
    }

    public List<long> GetChipsByMoney(long money)
    {
        List<long> moneyList = new List<long>();
        long tempMoney = money;
        int i = MultiIndexMoneyMap.Count - 1;
        // Greedy split: 1,600,000 becomes 1,000,000, 500,000 and 100,000; a remainder below 1000
        // is dropped once i passes 0, and the result is reversed into ascending order.
        while (tempMoney != 0 && i >= 0)
        {
            if (MultiIndexMoneyMap[i] <= tempMoney)
            {
                moneyList.Add(MultiIndexMoneyMap[i]);
                tempMoney -= MultiIndexMoneyMap[i];
            }
            else
            {
                i--;
            }
        }
        moneyList.Reverse();
        return moneyList;
    }
}
