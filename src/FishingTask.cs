/*
 * Shows one quest as a panel that slides between an open position at y = 0 and a closed one at y =
 * 120 in 0.3 seconds, choosing one of three layouts from the quest data. Each update maps the
 * reward to an icon and count, turns the count and request arrays into done/needed strings and
 * picks a plain text line, an icon line for prop or specified-fish quests, or a list of fish items
 * with a countdown. When the countdown reaches zero it hides the timer and closes the panel
 * through IsOpen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishingTask : MonoBehaviour
{
    private const float OpenOffset = 0f;
    private const float CloseOffset = 120f;
    private const float AnimationTime = 0.3f;

    private enum TaskTypeEnum
    {
        CatchFishTask,
        SimpleTask,
        IconTask,
    }

    /// <summary>
    /// Quest type codes: type 2 shows progress as cannon multiples, and types 4 and 8 use the icon
    /// layout when there is a single requirement.
    /// </summary>
    private const int NeedConvertCannonMultiType = 2;
    private const int UsePropsType = 4;
    private const int CatchSpecifiedFishType = 8;

    /// <summary>
    /// 奖励文本
    /// </summary>
    public Text RewardText;
    /// <summary>
    /// 奖励图标
    /// </summary>
    public Image RewardIcon;
    /// <summary>
    /// 任务文本
    /// </summary>
    public Text TaskText;
    /// <summary>
    /// 定时器文本
    /// </summary>
    public Text TimerText;
    /// <summary>
    /// 定时器
    /// </summary>
    public GameObject TimerParts;
    /// <summary>
    /// 奖励位置
    /// </summary>
    public Transform RewardLocation;
    /// <summary>
    /// 鱼的图标
    /// </summary>
    public List<Sprite> FishSnapShot;
    /// <summary>
    /// 捕获鱼的任务
    /// </summary>
    public GameObject CatchfishTask;
    /// <summary>
    /// 显示道具任务
    /// </summary>
    public GameObject IconTask;
    /// <summary>
    /// 需要捕捉的鱼的集
    /// </summary>
    public List<GameObject> CatchFishTaskItems;


    private bool _IsAnimating = false;

    private bool _isOpen = false;

    private int _timerTweenId = -1;

    public bool IsOpen
    {
        get { return _isOpen; }
        set
        {
            // Assignments during a slide are dropped entirely and _isOpen keeps its old value;
            // setting the current value again replays the slide.
            if (_IsAnimating) return;
            _isOpen = value;
            if (value)
            {
                Open();
            }
            else
            {
                Close();
            }
        }
    }

    public Vector3 RewardDropPosition
    {
        get { return RewardLocation.position; }
    }

    private TaskTypeEnum _taskTypeStatus;

    private TaskTypeEnum TaskTypeStatus
    {
        get
        {
            return _taskTypeStatus;
        }
        set
        {
            _taskTypeStatus = value;
            // Each layout shows exactly one of the icon, text and fish-list parts; only the fish
            // list shows the timer.
            switch (value)
            {
                case TaskTypeEnum.CatchFishTask:
                    TimerParts.SetActive(true);
                    IconTask.gameObject.SetActive(false);
                    TaskText.gameObject.SetActive(false);
                    CatchfishTask.gameObject.SetActive(true);
                    break;
                case TaskTypeEnum.IconTask:
                    TimerParts.SetActive(false);
                    IconTask.gameObject.SetActive(true);
                    TaskText.gameObject.SetActive(false);
                    CatchfishTask.gameObject.SetActive(false);
                    break;
                case TaskTypeEnum.SimpleTask:
                    TimerParts.SetActive(false);
                    IconTask.gameObject.SetActive(false);
                    TaskText.gameObject.SetActive(true);
                    CatchfishTask.gameObject.SetActive(false);
                    break;
            }
        }
    }

    private void Open()
    {
        _IsAnimating = true;
        LeanTween.move(gameObject.GetComponent<RectTransform>(), new Vector2(0f, OpenOffset), AnimationTime).setEase(LeanTweenType.easeOutQuad).onComplete = () => { _IsAnimating = false; };
    }

    private void Close()
    {
        _IsAnimating = true;
        TimerParts.gameObject.SetActive(false);
        // Cancels every tween on this object, including the countdown, so a closed panel's timer
        // stops and its completion never fires.
        LeanTween.cancel(gameObject);
        LeanTween.move(gameObject.GetComponent<RectTransform>(), new Vector2(0f, CloseOffset), AnimationTime).setEase(LeanTweenType.easeOutQuad).onComplete = () => { _IsAnimating = false; };
    }

    public void SendQuestInfo(S_PlayerQuestInfo info)
    {
        UpdateInfo(info);
    }

    public void UpdateQuestInfo(S_PlayerQuestInfo info)
    {
        UpdateInfo(info);

    }

    private void UpdateInfo(S_PlayerQuestInfo info)
    {
        // Nothing changes when the reward is not a single drop or the progress arrays are missing
        // or differ in length.
        DropItem drop = Utility.GetSingleRewardID(info.lootInfo);
        if (drop != null)
        {
            RewardIcon.sprite = ResourcesManager.LoadPropsSprite(drop.id);
            RewardText.text = drop.count.ToString();
            //根据结果和类型判断是该哪种任务
            List<string> everyProcess = CalculateProgress(info);
            if (everyProcess != null && everyProcess.Count > 0)
            {
                // Example: type 8 with one requirement gets the icon layout, type 1 with one gets
                // plain text, and any type with two requirements gets the fish list.
                if (everyProcess.Count == 1)
                {
                    if (info.type == UsePropsType || info.type == CatchSpecifiedFishType)
                    {
                        UpdateIconTask(info);
                    }
                    else
                    {
                        UpdateSimpleTask(info);
                    }
                }
                else
                {
                    UpdateCatchFishTask(info);
                }
            }
        }
    }

    private void UpdateSimpleTask(S_PlayerQuestInfo info)
    {
        List<string> info_progress = CalculateProgress(info);
        TaskTypeStatus = TaskTypeEnum.SimpleTask;
        string convert = info.content;
        convert += string.Format("({0})", info_progress[0]);
        TaskText.text = convert;
    }

    private void UpdateIconTask(S_PlayerQuestInfo info)
    {
        List<string> requirement_progress = CalculateProgress(info);
        TaskTypeStatus = TaskTypeEnum.IconTask;
        Text content = VisualTreeHelper.FindChild(IconTask.transform, "Content").GetComponent<Text>();
        Image icon = VisualTreeHelper.FindChild(IconTask.transform, "Icon").GetComponent<Image>();
        Text progress = VisualTreeHelper.FindChild(IconTask.transform, "Progress").GetComponent<Text>();

        content.text = info.content;
        //获取道具id
        if (info.type == UsePropsType)
        {
            // Only the first requirement ID is used; for type 4 it is a prop ID, otherwise an
            // index into FishSnapShot.
            int requirement_id = info.requestType[0];
            icon.sprite = ResourcesManager.LoadPropsSprite(requirement_id);
        }
        else
        {
            //获取鱼的id 
            int fish_id = info.requestType[0];
            icon.sprite = FishSnapShot[fish_id];
        }
        //进度显示
        progress.text = string.Format("({0})", requirement_progress[0]);
    }

    private void UpdateCatchFishTask(S_PlayerQuestInfo info)
    {
        List<string> requirement_progress = CalculateProgress(info);
        TaskTypeStatus = TaskTypeEnum.CatchFishTask;
        // All fish items are hidden first so items from an earlier quest with more requirements do
        // not stay visible; there must be at least as many items as requirements.
        foreach (var task_item in CatchFishTaskItems)
        {
            task_item.SetActive(false);
        }
        for (int i = 0; i < info.requestType.Count; i++)
        {
            CatchFishTaskItems[i].SetActive(true);

            int requirement_fish_id = info.requestType[i];
            // Progress here is formatted directly from the arrays rather than taken from
            // CalculateProgress.
            string task_process = string.Format("{0}/{1}", info.countArray[i], info.requestArray[i]);

            VisualTreeHelper.FindChild<Image>(CatchFishTaskItems[i].transform).sprite = FishSnapShot[requirement_fish_id];
            VisualTreeHelper.FindChild<Text>(CatchFishTaskItems[i].transform).text = task_process;
        }
        UpdateTimer(info.timer);
    }

    /// <summary>
    /// Returns one count/request string per pair, e.g. counts [3] and requests [10] give ["3/10"];
    /// type 2 passes both through ConfigManager.GetCannonMulti first. Null means the arrays are
    /// absent or of unequal length.
    /// </summary>
    private List<string> CalculateProgress(S_PlayerQuestInfo info)
    {
        List<string> everyProcess = new List<string>();
        if (info == null || info.countArray == null || info.requestArray == null || info.countArray.Count != info.requestArray.Count)
        {
            return null;
        }
        for (int i = 0; i < info.countArray.Count; i++)
        {
            string process = string.Empty;
            if (info.type == NeedConvertCannonMultiType)
            {//炮塔
                process = string.Format("{0}/{1}", ConfigManager.GetCannonMulti(info.countArray[i]), ConfigManager.GetCannonMulti(info.requestArray[i]));
            }
            else
            {
                process = string.Format("{0}/{1}", info.countArray[i], info.requestArray[i]);
            }
            everyProcess.Add(process);
        }
        return everyProcess;
    }

    private void UpdateTimer(int ms)
    {
        // Integer division drops the remainder: 90500 ms gives 90 seconds.
        float totalTime = ms / 1000;
        // Only one countdown runs at a time; a new quest cancels the previous one by its stored
        // id.
        if (_timerTweenId >= 0)
        {
            LeanTween.cancel(gameObject, _timerTweenId);
        }
        LTDescr timerTween = LeanTween.value(gameObject, (v) =>
        {
            // Formats the remaining seconds as mm:ss, e.g. 125 gives 02:05.
            TimerText.text = String.Format("{0:d2}:{1:d2}", (int)v / 60, ((int)v) % 60);
        }, totalTime, 0, totalTime);
        _timerTweenId = timerTween.id;
        // On finishing, the timer is hidden and the panel closed through IsOpen, which is ignored
        // if a slide is in progress.
        timerTween.onComplete = () =>
        {
            TimerParts.SetActive(false);
            IsOpen = false;
        };
    }
}
