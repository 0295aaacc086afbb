/*
 * One activity milestone box on the Task dialog's progress track. SetData places the box along the
 * track by its point threshold. A claimed milestone shows an open box with the claimed label.
 * Otherwise it shows a closed box whose jump animation and effect run once the activity count
 * reaches the threshold. The reward is also handed to the hold-to-preview component. A click asks
 * the enclosing Task dialog for the step reward only when the milestone is unclaimed and reached.
 */
using UnityEngine;
using UnityEngine.UI;



public class TaskGiftBox : MonoBehaviour
{
    public Text ActiveDegreeText;
    public GameObject GiftImage;
    public Animator JumpAnimation;
    private const float TrackWidth = 465f;
    private const float GiftYOffset = -35f;
    private const float AnimationYOffset = -40f;
    private S_StepConfig _config;
    public SpriteRenderer BoxImage;
    public Sprite OpenBoxSprite;
    public Sprite CloseBoxSprite;
    public GameObject Effect;
    public void SetData(S_StepConfig config)
    {
        _config = config;
        // Status 1 marks a milestone whose reward was already taken.
        if (config.Status == 1)
        {
            ActiveDegreeText.text = Word.TaskAlreadyGetReward;
            JumpAnimation.enabled = false;
            Effect.SetActive(false);
            // Scale and vertical offset are reset on every call, so a box whose animator gets
            // disabled rests at a fixed pose.
            JumpAnimation.GetComponent<Transform>().localScale = Vector3.one;
            if (config.require != 0)
            {
                // x = Point / require * 465, e.g. Point 50 of require 100 gives 232.5. When
                // require is 0 the position is left unchanged.
                GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)config.Point / (float)config.require * TrackWidth, GiftYOffset, 0);
            }
            Transform trans = JumpAnimation.GetComponent<Transform>();
            trans.localPosition = new Vector3(trans.localPosition.x, AnimationYOffset, 0);
            BoxImage.sprite = OpenBoxSprite;
        }
        else
        {
            ActiveDegreeText.text = config.Point.ToString();
            // Animation and effect switch on once count >= Point, e.g. count 60 with Point 50.
            JumpAnimation.enabled = config.count < config.Point ? false : true;
            Effect.SetActive(config.count < config.Point ? false : true);
            JumpAnimation.GetComponent<Transform>().localScale = Vector3.one;
            if (config.require != 0)
            {
                GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)config.Point / (float)config.require * TrackWidth, GiftYOffset, 0);
            }
            Transform trans = JumpAnimation.GetComponent<Transform>();
            trans.localPosition = new Vector3(trans.localPosition.x, AnimationYOffset, 0);
            BoxImage.sprite = CloseBoxSprite;
        }
        TaskGiftBoxItem boversItem = GiftImage.GetComponent<TaskGiftBoxItem>();
        boversItem.setPopWindiwInfo(Word.TASK_GIFT_CLICK_TITLE, config);
    }

    public void OnButtonClicked()
    {
        if (_config.Status == 1)
        {
            return;
        }
        // Unreached milestones ignore the click; the same count < Point test drives the animation
        // in SetData.
        if (_config.count < _config.Point)
        {
            return;
        }
        // The Task dialog is found by its GameObject name, which Task.OnCreate sets.
        Transform parent = VisualTreeHelper.FindParent(transform, "Task");
        if (parent != null)
        {
            parent.GetComponent<Task>().GetStepReward(_config.id);
        }
    }
}
