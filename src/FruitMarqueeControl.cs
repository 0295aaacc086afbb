/*
 * Drives the 24-cell fruit marquee with coroutines. They run a trail of highlighted cells from a
 * start cell to an end cell, mark the landing cell as lit or flashing, and add payouts to
 * FruitMachineController.Instance.Reward. Display is the main clockwise spin with a sound
 * coroutine beside it, and SpecialDisplay is a fast run in either direction. All runs share
 * _lightItemStack, which each clears at start and end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FruitMarqueeControl : MonoBehaviour
{
    /// <summary>
    /// Maps start cells to the N of the Fruit_Run_N sound. Cells 9 and 21 are in no list and fall
    /// back to sound 0.
    /// </summary>
    readonly Dictionary<List<int>, int> MusicDic = new Dictionary<List<int>, int>()
    {
        {new List<int>(){4,5,10,16,22}, 0 },
        {new List<int>(){11,12,0}, 1 },
        {new List<int>(){6,17,18}, 2 },
        {new List<int>(){1,13,23}, 3},
        {new List<int>(){7,8}, 4},
        {new List<int>(){19,20}, 5},
        {new List<int>(){14,15}, 6},
        {new List<int>(){2,3}, 7}
    };

    public List<FruitMarqueeItem> MarqueeItems;

    #region 常量
    const int ItemsCount = 24;//跑马灯总格子数
    const int AnimationItemsCount = 24*3;

    const float SlotBeginSoundTime = 1.6f; // 压住声音时间
    const float SlotEndSoundTime = 1.35f; // 压声音时间
    const float SimpleSlotEndSoundTime = 0.08f;//小游戏声音延时
    const float SlotFastSoundTime = 0.325f;// 开始快滚的声音
    const int SlotFastRoundTimes = 3;// 快滚声音的转数 直接填写常量 不填写时方便修改
    const float LastItemDelayTime = 0.3f; // 每一次滚动停留间隔
    const float SpecialDelayTime = 0.02f;//小游戏跑马灯速度
    const float TrainSpaceTime = 0.5f;//连灯速度
    const float SlamTime = 0.40f;//大满贯闪烁的速度
    const int LightItemCount = 5;//亮起灯的数量
    const int BeginItemCount = 6;
    const int EndItemCount = 6;
    const int SpecialTypeFlag = -1; //讨论声音类型
    const int LuckLeftID = 21;
    const int LuckRightID = 9;

    #endregion
    /// <summary>
    /// Turns off every cell's light, flashing and Flash animation, but leaves FruitState unchanged.
    /// </summary>
    public void OnDarkLightFunc()
    {
        foreach (var item in MarqueeItems)
        {
            item.IsSeleted = false;
        }
    }
    /// <summary>
    /// 大满贯中亮连线显示
    /// </summary>
    /// <param name="points"></param>
    /// <param name="rewards"></param>
    /// <returns></returns>
    public IEnumerator LighUpTargetPoint(List<int> points, int normal, long[] rewards, bool isBigSlam)
    {
        // For each point it waits 0.3s, drums, lights the cell and adds rewards[i], so rewards
        // needs at least points.Count entries; outside a big slam, 0.5s more follows.
        float SpaceTime = LastItemDelayTime;
        for (int i = 0; i < points.Count; i++)
        {
            yield return new WaitForSeconds(SpaceTime);
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Drum);
            MarqueeItems[points[i]].SetSeletedState(0);
            FruitMachineController.Instance.Reward += rewards[i];
            if (!isBigSlam)
            {
                yield return new WaitForSeconds(TrainSpaceTime);
            }
        }
        yield return new WaitForSeconds(SpaceTime);
        foreach (int item in points)
        {
            MarqueeItems[item].SetSeletedState(1);
        }
        MarqueeItems[normal].SetSeletedState(1);
    }

    /// <summary>
    /// Lights all cells, waits 0.5s, then flashes all; each cell's GameObject name must parse as a
    /// 16-bit integer or Convert.ToInt16 throws.
    /// </summary>
    public IEnumerator TriggerGrandSlam()
    {
        foreach (var item in MarqueeItems)
        {
            var i = Convert.ToInt16(item.gameObject.name);
            item.SetSeletedState(0);
        }
       yield return new WaitForSeconds(TrainSpaceTime);
        foreach (var item in MarqueeItems)
        {
            var i = Convert.ToInt16(item.gameObject.name);
            item.SetSeletedState(1);
        }
    }
    /// <summary>
    /// 播报点位
    /// </summary>
    /// <param name="start">开始执行的位置</param>
    /// <param name="end">执行结束位置</param>
    /// <param name="reward">中奖奖金</param>
    /// <param name="isSpecical">是否是特殊转盘</param>
    /// <returns></returns>
    public IEnumerator Display(int start, int end, long reward, bool isSpecical)
    {
        _lightItemStack.Clear();
        
		int musicIndex = 0;
		// Each cell is in at most one list, so at most one entry matches.
		foreach (var item in MusicDic)
		{
			if (item.Key.Contains(start)){
				musicIndex = item.Value;
			}
		}
		StartCoroutine(PlaySound(musicIndex));

        int space = 0;
        // Start 4, end 10 gives 6 + 72 = 78 steps; 72 is three full laps, so the landing cell (4 +
        // 78) % 24 is 10.
        space = CalculateSpace(start, end, true) + AnimationItemsCount;
        AddItem2Stack(MarqueeItems[start], LightItemCount);
        for (int i = 1; i < space; i++)
        {
            int currentIndex = (start + i) % ItemsCount;
            // The trail is five cells long except in the last six steps, where only the current
            // cell stays lit.
            int _count = i >= (space - EndItemCount) && i < space ? 1 : LightItemCount;
            AddItem2Stack(MarqueeItems[currentIndex], _count);
            float delay = 0;
            // Steps 1 to 5 wait about 0.267s each; the last six wait 0.225s, 1.35s in total,
            // matching SlotEndSoundTime.
            if (i < BeginItemCount)
			{
				//下面的数字与运行结束时候时间一样，保证结尾流畅
				delay = 0.26666668f;
            }
            else if (i >= (space - EndItemCount) && i < space)
            {
                delay = 0.225f;
            }
            else
            {
                // The space - 12 middle steps share 0.975s, the three Fruit_Faster sounds,
                // whatever the distance; with 78 steps each waits about 0.0148s.
                delay = SlotFastSoundTime * SlotFastRoundTimes / ((space - (BeginItemCount + EndItemCount) * 1f));
            }
            yield return new WaitForSeconds(delay);
        }

        yield return new WaitForSeconds(LastItemDelayTime);

        int _index = 0;
        // The loop lights only up to start + space - 1, so the landing cell is never highlighted
        // and is marked below.
        _index = (start + space) % ItemsCount;
        foreach (var item in _lightItemStack)
        {
            item.IsHighLight = false;
        }
        var isReward = reward > 0;
        //trigger reward animation
        if (isSpecical)
        {
            // A special result flashes for 1s while its reward is added, then stays lit.
            MarqueeItems[_index].SetSeletedState(1);
            if (isReward)
            {
                FruitMachineController.Instance.Reward += reward;
            }
            yield return new WaitForSeconds(1.0f);
            MarqueeItems[_index].SetSeletedState(0);
        }
        else
        {
            // A normal result flashes only when there is a reward and otherwise stays lit.
            MarqueeItems[_index].SetSeletedState(isReward?1:0);
            if (isReward)
                FruitMachineController.Instance.Reward += reward;
        }
        _lightItemStack.Clear();
    }
    /// <summary>
    /// 小动画
    /// </summary>
    /// <param name="start">起始位置</param>
    /// <param name="end">结束位置</param>
    /// <returns></returns>
    public IEnumerator SpecialDisplay(FruitAnimationConfig config, List<int> indexs, long reward, long simpleReward)
    {
        _lightItemStack.Clear();
        int space = 0;

        // No extra laps are added, and direction follows config.IsWise.
        space = CalculateSpace(config.Start, config.End, config.IsWise);

        AddItem2Stack(MarqueeItems[config.Start], config.Count);
        // A multi-cell trail plays one run sound; a single-cell run dings on each step instead.
        if (config.Count>1)
        {
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_RunSimple);
           
        }
        for (int i = 1; i < space; i++)
        {
            int currentIndex;
            if (config.IsWise)
            {
                currentIndex = (config.Start + i) % ItemsCount;
            }
            else
            {
                // C# % keeps the dividend's sign, so start 2, step 5 gives -3, wrapped to 21.
                currentIndex = (config.Start - i) % ItemsCount;
                if (currentIndex < 0)
                {
                    currentIndex = ItemsCount + currentIndex;
                }
            }
            AddItem2Stack(MarqueeItems[currentIndex], config.Count);
            if (config.Count==1)
            {
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_RunSimpleDing);
            }
            yield return new WaitForSeconds(SpecialDelayTime);
        }

        yield return new WaitForSeconds(SpecialDelayTime);

        int _index = 0;
        // CalculateSpace returns the backward distance when counter-clockwise, so both branches
        // land on config.End: start 2, end 5 is 21 steps back, and -19 wraps to 5.
        if (config.IsWise)
        {
            _index = (config.Start + space) % ItemsCount;
        }
        else
        {
            _index = (config.Start - space) % ItemsCount;
            if (_index < 0)
            {
                _index = ItemsCount + _index;
            }
        }

        foreach (var item in _lightItemStack)
        {
            item.IsHighLight = false;
        }
        MarqueeItems[_index].SetSeletedState(1);
        FruitMachineController.Instance.Reward += simpleReward;
        yield return new WaitForSeconds(1.0f);
        MarqueeItems[_index].SetSeletedState(0);
        _lightItemStack.Clear();
        // Cells in indexs flash only when the list is non-empty and reward is positive; reward
        // itself is not added here.
        if (indexs != null && indexs.Count>0)
        {
            if (reward>0)
            {
                foreach (var item in indexs)
                {
                    MarqueeItems[item].SetSeletedState(1);
                }
            }
        }
    }

    /// <summary>
    /// Walks forward up to one lap and returns the clockwise step count to end, or 24 minus it when
    /// counter-clockwise: start 22, end 3 gives 5 or 19. Start equal to end gives 24 clockwise and
    /// 0 counter-clockwise, and an end outside 0 to 23 gives 0.
    /// </summary>
    public int CalculateSpace(int start, int end, bool isWise)
    {
        int _index = start;
        for (int i = 1; i <= ItemsCount; i++)
        {
            _index = (_index + 1) % ItemsCount;
            if (_index == end)
            {
                if (isWise)
                {
                    return i;
                }
                else
                {
                    return ItemsCount - i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Plays Fruit_Run_N, waits 1.6s, plays Fruit_Faster three times 0.325s apart, then
    /// Fruit_EndBefore, and Fruit_End after another 1.65s.
    /// </summary>
    IEnumerator PlaySound(int index)
    {
        // Enum.Parse throws if no member has that name, so index must come from MusicDic.
        var soundtype = Enum.Parse(typeof(SoundTypeEnum),"Fruit_Run_"+index);
        SoundControler.Instance.PlayMiniGameRoomSound((SoundTypeEnum)soundtype);
        yield return new WaitForSeconds(SlotBeginSoundTime);
        for (int i = 0; i < SlotFastRoundTimes; i++)
        {
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Faster);
            yield return new WaitForSeconds(SlotFastSoundTime);
        }
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_EndBefore);
        yield return new WaitForSeconds(SlotEndSoundTime);
        yield return new WaitForSeconds(LastItemDelayTime);
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_End);
    }

    public bool _isDark;

    /// <summary>
    /// The setter pushes the value to every cell; writing _isDark directly does not.
    /// </summary>
    public bool IsDark
    {
        get { return _isDark; }
        set
        {
            _isDark = value;
            foreach (var item in MarqueeItems)
            {
                item.IsDark = value;
            }
        }
    }

    List<FruitMarqueeItem> _lightItemStack = new List<FruitMarqueeItem>();

    /// <summary>
    /// Highlights item at the front of the trail, newest first, and trims the oldest cells until at
    /// most count remain, unhighlighting each one removed. A five-cell trail switching to count 1
    /// grows to 6; the loop drops indices 5 to 2 and the last check drops index 1.
    /// </summary>
    void AddItem2Stack(FruitMarqueeItem item, int count)
    {
        item.IsHighLight = true;
        _lightItemStack.Insert(0, item);

        if (_lightItemStack.Count - count > 1)
        {
            for (int i = _lightItemStack.Count - 1; i > count; i--)
            {
                _lightItemStack[i].IsHighLight = false;
                _lightItemStack.RemoveAt(i);
            }
        }
        if (_lightItemStack.Count > count)
        {
            _lightItemStack[_lightItemStack.Count - 1].IsHighLight = false;
            _lightItemStack.RemoveAt(_lightItemStack.Count - 1);
        }
    }
    
    /// <summary>
    /// Returns each flashing cell to steady light.
    /// </summary>
    public void SetFruitHight()
    {
        foreach (var item in MarqueeItems)
        {
            if (item.FruitState== FruitMarqueeItem.FruitItemState.Flash)
            {
                item.SetSeletedState(0);
            }
        }
    }
}
