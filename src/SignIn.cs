/*
 * Daily sign-in wheel. The Go button sends the sign-in request, and the reply spins Pointer for
 * eight seconds to the sector of the rewarded amount. While the wheel spins, Update lights the
 * sector under the pointer and closing is blocked. When the spin ends, the dialog plays the reward
 * effect, updates money, shows a reward popup and then closes itself. Disposal runs CloseHandler
 * once and then clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine.UI;

public class SignIn : DialogBase
{
    public List<GameObject> Lights;
    public Transform Pointer;
    public GameObject Reward;

    private S_SignIn _signIn;

    public GenericDelegate CloseHandler;

    private int StartAngle = 3575;

    /// <summary>
    /// Position i in RewardMap becomes an angle offset of 36 * i, so the order of the list must
    /// match the wheel's sectors.
    /// </summary>
    private static readonly List<int> RewardMap;

    private int _preIndex;

    private bool _allowClose = true;

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        if (CloseHandler != null)
        {
            CloseHandler();
            CloseHandler = null;
        }

    }

    /// <summary>
    /// 通过随机的reward找出指针在哪个位置
    /// 由于真实的转盘有可能是最后停止在reward - 1 这样需要加个随机数来区分
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    private int GetAngleFromReward(int reward)
    {
        // An amount that is not in RewardMap leaves index at -1, which gives an angle one sector
        // before the start. For example, reward 12000 is index 2, giving 3575 + 72 plus a random 5
        // to 30.
        int index = -1;
        for (int i = 0; i < RewardMap.Count; i++)
        {
            if (RewardMap[i] == reward)
            {
                index = i;
                break;
            }
        }
        return StartAngle + 36 * index + (int)Random.Range(5.0f, 30.0f);
    }

    /// <summary>
    /// _allowClose is false while the wheel spins, so Go is ignored until the spin sequence
    /// finishes.
    /// </summary>
    public void OnGoButtonClicked()
    {
        if (!_allowClose)
            return;
        this.SignIn(ConfigManager.GameConfig.SignInVersion);
    }


    public void OnCloseButtonClicked()
    {
        if (_allowClose)
        {
            DialogFactory.Instance.DeSpwan(transform);
        }
    }

    public void Close()
    {
        OnCloseButtonClicked();
    }

    private void Update()
    {
        if (_allowClose)
            return;

        //算出当前指针指向哪个格子
        int currIndex = Mathf.FloorToInt(Pointer.transform.localEulerAngles.z / 36.0f);
        // The angle is split into 36-degree sectors: 100 degrees gives sector 2. The % 10 maps an
        // angle of exactly 360 back to sector 0.
        currIndex = currIndex % 10;

        //未超出范围
        if (currIndex < Lights.Count)
        {
            // 如果索引出了角度只能前进不能逆转，逆转时记忆一个索引
            if (_preIndex != currIndex)
            {
                // The previous light is turned off only when the sector changes, which leaves one
                // light on.
                Lights[_preIndex].gameObject.SetActive(false);
            }
            Lights[currIndex].gameObject.SetActive(true);
            _preIndex = currIndex;
        }
    }

    protected override void onPlayerSignIn(SimpleJson.JsonObject json)
    {
        S_SignIn signIn = JsonConvert.DeserializeObject<S_SignIn>(json.ToString());
        _allowClose = false;
        SoundControler.Instance.PlaySound(SoundTypeEnum.RotateTable);
        // Tweens from 0 to the target angle over eight seconds with quartic ease-out, so the
        // pointer slows to a stop.
        LeanTween.value(gameObject, (float v) =>
        {
            Utility.SetRotation(Pointer, v);
        }, 0.0f, GetAngleFromReward(signIn.rewardCount), 8.0f).setEase(LeanTweenType.easeOutQuart).onComplete = () =>
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.GoldFinger);
            //获得大转盘的 ，播放flas的动画
            Transform rewardFX = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GetReward);
            LeanTween.delayedCall(2.0f, () =>
            {
                DialogFactory.Instance.DeSpwan(rewardFX);
            });

            //更新数据
            Global.Instance.PlayerInfo.money = signIn.money;
            Global.Instance.OnPlayerInfoChanged();

            LeanTween.delayedCall(1.0f, () =>
            {
                //发送奖励动画
                GameObject tempReward = Instantiate(Reward);
                Destroy(tempReward, 2.0f);
                //设置数据
                VisualTreeHelper.FindChild(tempReward.transform, "VipMulti").GetComponent<Text>().text = signIn.vipMulti.ToString();
                VisualTreeHelper.FindChild(tempReward.transform, "Money").GetComponent<Text>().text = signIn.reward.ToString();

                LeanTween.delayedCall(2.0f, () =>
                {
                    // Closing is allowed again only after the two delays, three seconds after the
                    // spin ends.
                    _allowClose = true;
                    OnCloseButtonClicked();
                });
            });

        };
    }

    static SignIn()
    {
        RewardMap = new List<int>();
        RewardMap.Add(20000);
        RewardMap.Add(2000);
        RewardMap.Add(12000);
        RewardMap.Add(6000);
        RewardMap.Add(14000);

        RewardMap.Add(16000);
        RewardMap.Add(8000);
        RewardMap.Add(18000);
        RewardMap.Add(10000);
        RewardMap.Add(4000);
    }
}
