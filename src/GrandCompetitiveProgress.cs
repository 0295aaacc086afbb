/*
 * Shows the player's competition score and bullet count, plus a vertical progress flag that
 * travels toward a reward score. Init takes the first reward line as the target, shows or hides
 * the progress parts and reapplies the current score. The GrandScore setter moves the flag and
 * flashes a "+n" gain, which Update clears after about two seconds. Once the score reaches the
 * target, the progress parts are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GrandCompetitiveProgress : MonoBehaviour
{
    public Text TravelLabel;
    public Text ScoreLabel;
    public Text BulletLabel;
    public Text DiamondRewardCountText;
    public Text IncreaseNumberText;

    public List<GameObject> ProgressParts;
    public Transform TravelFlag;
    public GameObject TravelDot;
    public Sprite NormalSprite;
    public Sprite TransParentSprite;

    /// <summary>
    /// The flag sits at y 83 for score 0 and at y -93 at the target score, so it moves downward as
    /// the score grows.
    /// </summary>
    private const float MinTravelY = 83;
    private const float MaxTravelY = -93;
    private long _maxScore;
    private long _grandBulletCount;
    public long _GrandScore;

    private bool _isProgressVisiable = false;
    /// <summary>
    /// Seconds left before the gain text is cleared; Update counts it down each frame.
    /// </summary>
    private float IncreaseNumShowTime = 2;

    public long MaxScore
    {
        get { return _maxScore; }
        set { _maxScore = value; TravelLabel.text = value.ToString(); }
    }

    void Awake()
    {
        IsProgressVisiable = false;
    }

    void Update()
    {
        if (IncreaseNumShowTime < 0)
        {
            IncreaseNumberText.text = string.Empty;
        }
        else
        {
            IncreaseNumShowTime -= Time.deltaTime;
        }
    }

    public long GrandBulletCount 
    {
        get { return _grandBulletCount; }
        set
        {
            _grandBulletCount = value;
            BulletLabel.text = value.ToString();
        }
    }

    public long GrandScore
    {
        get
        {
            return _GrandScore;
        }
        set
        {

            // No gain is shown for the first nonzero score or for drops. Setting 0 then 500 shows
            // nothing, while 500 then 650 shows "+150".
            if (_GrandScore!=0 && value > _GrandScore)
            {
                IncreaseNumberText.text = "+" + (value - _GrandScore).ToString();
                IncreaseNumShowTime = 2;
            }
            _GrandScore = value;
            ScoreLabel.text = value.ToString();

            // A zero target skips positioning, which would otherwise divide by zero.
            if (MaxScore != 0)
            {
                // For score 50 and target 100, y = 83 + 0.5 * (-176) = -5; scores past the target
                // are clamped to -93.
                float y = MinTravelY + ((float)value / (float)MaxScore) * (MaxTravelY - MinTravelY);
                y = Mathf.Clamp(y, MaxTravelY, MinTravelY);
                TravelFlag.transform.localPosition = new Vector3(TravelFlag.transform.localPosition.x, y, 0f);

                if (IsProgressVisiable && value >= MaxScore)
                {
                    IsProgressVisiable = false;
                }
            }
        }
    }

    bool IsProgressVisiable
    {
        get
        {
            return _isProgressVisiable;
        }
        set
        {
            foreach (var item in ProgressParts)
            {
                item.SetActive(value);
            }
            _isProgressVisiable = value;
            // The panel's own Image swaps to a transparent sprite when hidden, so this component
            // needs an Image on the same GameObject.
            GetComponent<Image>().sprite = value ? NormalSprite : TransParentSprite;
        }
    }

    public void Init(List<GrandRewardLineItem> rewardLines)
    {
        if (rewardLines == null || rewardLines.Count == 0)
        {
            IsProgressVisiable = false;
            MaxScore = 0;

        }
        else
        {
            IsProgressVisiable = true;
            TravelLabel.text = MaxScore.ToString();
            MaxScore = rewardLines[0].score;
            DiamondRewardCountText.text = string.Format("X{0}", rewardLines[0].reward.jewel);
        }
        // Reassigning the same score reruns the setter, which places the flag against the new
        // target; because the value is unchanged, no gain text appears.
        GrandScore = GrandScore;
    }
}
