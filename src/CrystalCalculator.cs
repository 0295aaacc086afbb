using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SimpleJson;

/// <summary>
/// Bookkeeping of the crystal compose dialog (GoldFingerFrog): owned crystals, the four positions
/// and the forge count.
/// </summary>
public class CrystalCalculator
{
    /// <summary>
    /// Crystal type i is bag item CrystalRed + i (233..236).
    /// </summary>
    private const int CRYSTAL_TYPE_COUNT = 4;
    private const int POSITION_COUNT = 4;
    private const int INVALIDE_TYPE = -1;

    /// <summary>Owned crystals per type, placed ones included.</summary>
    private readonly int[] _own = new int[CRYSTAL_TYPE_COUNT];

    /// <summary>Crystals per type still free to place.</summary>
    public int[] RemainTypeIndex_Count_Map = new int[CRYSTAL_TYPE_COUNT];
    /// <summary>Crystals placed in each position (one per forge).</summary>
    public int[] Position_Count_Map = new int[POSITION_COUNT];
    /// <summary>Crystal type in each position, -1 for none.</summary>
    public int[] Position_Type_Map = Enumerable.Repeat(INVALIDE_TYPE, POSITION_COUNT).ToArray();

    public int ForgTimes { get; set; }

    /// <summary>
    /// How many forges the placed crystals allow: for each type used, the owned count divided by
    /// the positions holding it; 0 with no crystal placed.
    /// </summary>
    public int TotleFrogCount
    {
        get
        {
            int totle = int.MaxValue;
            for (int type = 0; type < CRYSTAL_TYPE_COUNT; type++)
            {
                int positions = Position_Type_Map.Count(t => t == type);
                if (positions > 0)
                {
                    totle = Math.Min(totle, _own[type] / positions);
                }
            }
            return totle == int.MaxValue ? 0 : totle;
        }
    }

    /// <summary>
    /// The compose page: its "bag" list holds the crystals owned.
    /// </summary>
    public void SetData(JsonObject json)
    {
        List<S_BagItem> bag = null;
        if (json != null && json.ContainsKey("bag") && json["bag"] != null)
        {
            bag = JsonConvert.DeserializeObject<List<S_BagItem>>(json["bag"].ToString());
        }
        SetData(bag);
    }

    public void SetData(List<S_BagItem> bag)
    {
        Array.Clear(_own, 0, _own.Length);
        if (bag != null)
        {
            foreach (S_BagItem item in bag)
            {
                int type = item.id - (int)DropTypeEnum.CrystalRed;
                if (type >= 0 && type < CRYSTAL_TYPE_COUNT)
                {
                    _own[type] += item.count;
                }
            }
        }
        UpdateRemain();
    }

    public void Increase()
    {
        if (ForgTimes < TotleFrogCount)
        {
            SetForgTimes(ForgTimes + 1);
        }
    }

    public void Decrease()
    {
        if (ForgTimes > 0)
        {
            SetForgTimes(ForgTimes - 1);
        }
    }

    /// <summary>
    /// Back to one forge: every filled position holds one crystal.
    /// </summary>
    public void Modify2OneCount()
    {
        SetForgTimes(1);
    }

    public void AddCrystalFromOwn2Position(int position, int type, int count)
    {
        if (Position_Type_Map[position] != type)
        {
            Position_Count_Map[position] = 0;
        }
        count = Math.Min(count, RemainTypeIndex_Count_Map[type]);
        if (count <= 0)
        {
            return;
        }
        Position_Type_Map[position] = type;
        Position_Count_Map[position] += count;
        UpdateRemain();
    }

    public void RemoveCrystalFromPosition2Own(int position, int count)
    {
        Position_Count_Map[position] = Math.Max(0, Position_Count_Map[position] - count);
        if (Position_Count_Map[position] == 0)
        {
            Position_Type_Map[position] = INVALIDE_TYPE;
        }
        UpdateRemain();
    }

    public void CleaerAllPositionCrystal()
    {
        for (int i = 0; i < POSITION_COUNT; i++)
        {
            Position_Count_Map[i] = 0;
            Position_Type_Map[i] = INVALIDE_TYPE;
        }
        ForgTimes = 0;
        UpdateRemain();
    }

    /// <summary>
    /// The first position with no crystal shown, or null when all are filled.
    /// </summary>
    public int? GetEmptyPositionId()
    {
        for (int i = 0; i < POSITION_COUNT; i++)
        {
            if (Position_Count_Map[i] == 0)
            {
                return i;
            }
        }
        return null;
    }

    private void SetForgTimes(int times)
    {
        ForgTimes = times;
        for (int i = 0; i < POSITION_COUNT; i++)
        {
            Position_Count_Map[i] = Position_Type_Map[i] == INVALIDE_TYPE ? 0 : times;
        }
        UpdateRemain();
    }

    private void UpdateRemain()
    {
        for (int type = 0; type < CRYSTAL_TYPE_COUNT; type++)
        {
            int placed = 0;
            for (int i = 0; i < POSITION_COUNT; i++)
            {
                if (Position_Type_Map[i] == type)
                {
                    placed += Position_Count_Map[i];
                }
            }
            RemainTypeIndex_Count_Map[type] = Math.Max(0, _own[type] - placed);
        }
    }
}
