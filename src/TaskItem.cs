/*
 * One row in the quest scroller. SetData reads an S_TaskItemInfo and shows its single reward icon,
 * title and progress. The activity label depends on the enclosing Task dialog's current page. One
 * of three buttons is chosen by status. The button handlers reach the Task dialog by name, either
 * to jump to the quest's target page or to claim its reward.
 */
using UnityEngine;
using UnityEngine.UI;


public class TaskItem : EnhancedUI.ListItemBase
{
    public Image IconImage;
    public Text TaskNameText;
    public Text CountText;
    public Text ActiveDegreeText;
    public Text ActiveNum;
    public Text ProgressText;
    public Image SliderImage;
    public GameObject ReceiveButton;
    public GameObject Go2CompleteButton;
    public GameObject CompletedButton;
    S_TaskItemInfo _info;

    public override void SetData(object objectData)
    {
        // Data of any other type leaves the row as it was.
        _info = objectData as S_TaskItemInfo;
        if (_info == null)
        {
            return;
        }
        if (_info.reward != null)
        {
            // Utility.GetSingleRewardID reduces the reward to one DropItem for the icon and
            // "X{count}" text.
            DropItem data = Utility.GetSingleRewardID(_info.reward);
            IconImage.sprite = ResourcesManager.LoadPropsSprite(data.id);
            CountText.text = string.Format("X{0}", data.count);
        }
        TaskNameText.text = _info.title;
        // Found here by component type, while the button handlers look it up by the name "Task".
        Task task = VisualTreeHelper.FindParent<Task>(transform);
        if (task != null)
        {
            switch (task.PageType)
            {
                case Task.PageTypeEnum.Daily:
                    ActiveDegreeText.text = Word.TaskDailyActiveDegress;
                    ActiveNum.text = _info.alive.ToString();
                    ActiveDegreeText.gameObject.SetActive(true);
                    break;
                case Task.PageTypeEnum.Weekly:
                    ActiveDegreeText.text = Word.TaskWeeklyActiveDegree;
                    ActiveNum.text = _info.alive.ToString();
                    ActiveDegreeText.gameObject.SetActive(true);
                    break;
                case Task.PageTypeEnum.GrowUp:
                    // For grow-up quests only the label is hidden; ActiveNum keeps whatever text
                    // it had.
                    ActiveDegreeText.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        ProgressText.text = string.Format("{0}/{1}", _info.count, _info.require);
        // For example, count 3 of require 5 fills 0.6.
        SliderImage.fillAmount = (float)_info.count / _info.require;
        // Status 0 shows the go-to-complete button, 1 the claim button, and any other value the
        // completed marker.
        if (_info.status == 0)
        {
            ReceiveButton.SetActive(false);
            Go2CompleteButton.SetActive(true);
            CompletedButton.SetActive(false);
        }
        else if (_info.status == 1)
        {
            ReceiveButton.SetActive(true);
            Go2CompleteButton.SetActive(false);
            CompletedButton.SetActive(false);
        }
        else
        {
            ReceiveButton.SetActive(false);
            Go2CompleteButton.SetActive(false);
            CompletedButton.SetActive(true);
        }
    }

    public void OnGo2CompleteButtonClicked()
    {
        Transform parent = VisualTreeHelper.FindParent(transform, "Task");
        if (parent != null)
        {
            parent.GetComponent<Task>().Jump2Page(_info.jump);
        }
    }

    public void OnGetRewardButtonClicked()
    {
        Transform parent = VisualTreeHelper.FindParent(transform, "Task");
        if (parent != null)
        {
            parent.GetComponent<Task>().GetReward(_info.quest);
        }
    }
}
