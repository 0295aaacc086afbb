/*
 * Main page of the grand competition. OnCreate requests the page data behind a loading overlay.
 * onGetRankFishPage fills the hours, own score and rank, the weekly top player, the ranking rows
 * and the start button, then schedules a refresh for when the server's timer runs out. The parsed
 * page in _pageInfo also acts as a cache flag: the sub-dialog buttons despawn this dialog but keep
 * it, so reopening skips the request and OnDispose keeps the rows, while closing or entering a
 * match clears it. OnChallengeButtonClicked checks energy and opening hours before starting the
 * match.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class GrandCompetitive : DialogBase
{
    public Text ActiveTimeText;
    public Image AvatarImage;
    public Text SelfScoreText;
    public Text SelfRankText;
    public GrandCompetitiveItem WeekTop;
    public GameObject GrandCompetitiveItemPrefab;
    public Transform ScrollParent;
    public Text StartButtonNormalText;
    public GameObject NormalStartButton;
    public GameObject ContinueStartButton;

    private S_GrandCompetitivePageInfo _pageInfo;
    private const string DefaultSelfScrore = "0";
    /// <summary>
    /// activeTime value meaning open all day, which skips the hour check.
    /// </summary>
    private const string FullDayTime = "00:00-24:00";
    /// <summary>
    /// Loading overlay spawned in OnCreate and despawned once the page arrives.
    /// </summary>
    private Transform _crazyLoading;

    protected override void OnCreate()
    {
        // Skips replaying when the sign-up music is already on, e.g. when returning from a
        // sub-dialog, so the music doesn't restart.
        if (SoundControler.Instance.SoundType != SoundTypeEnum.PVPSignUp)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.PVPSignUp);
        }

        if (_pageInfo == null)
        {
            GetRankFishPage();
            // The mask stays on until the response arrives; if the overlay times out, its handler
            // despawns this dialog.
            GetComponent<Mask>().enabled = true;
            _crazyLoading = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CrazyLoading);
            _crazyLoading.GetComponent<CrazyLoading>().TimeOutHandler = () => { DialogFactory.Instance.DeSpwan(transform); };
        }
        else
        {
            GetComponent<DialogOpenAnimation>().Begin();
        }
    }

    protected override void OnDispose()
    {
        // Cancels the pending refresh call so a closed dialog isn't refetched.
        LeanTween.cancel(ActiveTimeText.gameObject);
        // Teardown runs only once the page has been cleared; a despawn for a sub-dialog keeps the
        // rows for reuse.
        if (_pageInfo == null)
        {
            WeekTop.Dispose();
            for (int i = 0; i < ScrollParent.childCount; i++)
            {
                Transform child = ScrollParent.GetChild(i);
                // Destroy takes effect only at the end of the frame, so the layout element is
                // disabled first to drop the row from the layout at once.
                child.gameObject.GetComponent<LayoutElement>().enabled = false;
                Destroy(child.gameObject);
            }

            ActiveTimeText.text = string.Empty;
            SelfScoreText.text = string.Empty;
            SelfRankText.text = string.Empty;

            // Resets the scroll content's x and z position.
            ScrollParent.position = new Vector3(0, ScrollParent.position.y, 0);
        }
    }

    protected override void onGetRankFishPage(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        _pageInfo = JsonConvert.DeserializeObject<S_GrandCompetitivePageInfo>(json.ToString());

        // Any earlier refresh is cancelled before scheduling, so only one is pending; endTimer is
        // in milliseconds, e.g. 90000 refreshes after 90 s.
        LeanTween.cancel(ActiveTimeText.gameObject);
        LeanTween.delayedCall(ActiveTimeText.gameObject, _pageInfo.endTimer / 1000.0f, () => GetRankFishPage());

        ActiveTimeText.text = _pageInfo.activeTime == FullDayTime ? string.Empty : _pageInfo.activeTime;
        AsyncImageDownload.CreateSingleton().SetAsyncImage(Global.Instance.PlayerInfo.avatar, AvatarImage, null, false);

        SelfScoreText.text = _pageInfo.score.ToString();

        // Without rank info, a placeholder word is shown instead of the number.
        SelfRankText.text = _pageInfo.hasRankInfo && _pageInfo.rankInfo != null ? _pageInfo.rank.ToString() : Word.GrandCompetitive_GangGang;
        // Image paths arrive relative and are prefixed with baseUrl; this happens once per
        // response, since each response is deserialized into new objects.
        _pageInfo.weekTop.img = _pageInfo.baseUrl + _pageInfo.weekTop.img;
        WeekTop.SetData(_pageInfo.weekTop);
        ActiveTimeText.text = _pageInfo.activeTime;
        // Old rows are removed before the new list is built.
        for (int i = 0; i < ScrollParent.childCount; i++)
        {
            Transform oldChild = ScrollParent.GetChild(i);
            oldChild.gameObject.GetComponent<LayoutElement>().enabled = false;
            Destroy(oldChild.gameObject);
        }
        if (_pageInfo.rankList != null)
        {
            // Each row's index is its position in the server list.
            for (int i = 0; i < _pageInfo.rankList.Count; i++)
            {
                _pageInfo.rankList[i].index = i;
            }
            foreach (S_GrandCompetitiveRankItem item in _pageInfo.rankList)
            {
                GameObject grandPvpRankItem = Object.Instantiate(GrandCompetitiveItemPrefab, Vector3.zero,
                    Quaternion.identity);
                if (grandPvpRankItem != null)
                {
                    item.img = _pageInfo.baseUrl + item.img;
                    grandPvpRankItem.GetComponent<GrandCompetitiveItem>().SetData(item);
                    grandPvpRankItem.transform.SetParent(ScrollParent, false);
                }
            }
        }

        // canEnter 1 shows the normal button with the free-challenge caption, -1 shows the
        // continue button, and any other value shows the normal button with the continue caption.
        if (_pageInfo.canEnter == 1)
        {
            NormalStartButton.SetActive(true);
            ContinueStartButton.SetActive(false);
            StartButtonNormalText.text = Word.GrandCompetitiveChallengeFree;
        }
        else if (_pageInfo.canEnter == -1)
        {
            NormalStartButton.SetActive(false);
            ContinueStartButton.SetActive(true);
            StartButtonNormalText.text = Word.GradnComepetitiveChallengeContinue;
        }
        else
        {
            NormalStartButton.SetActive(true);
            ContinueStartButton.SetActive(false);
            StartButtonNormalText.text = Word.GradnComepetitiveChallengeContinue;
        }

        // Loading is finished: remove the overlay and the mask, then play the open animation.
        DialogFactory.Instance.DeSpwan(_crazyLoading);
        GetComponent<Mask>().enabled = false;
        GetComponent<DialogOpenAnimation>().Begin();
    }

    public void OnClickReward()
    {
        // Like the other sub-dialog buttons, this despawns the page without clearing _pageInfo and
        // records GrandCompetitive as the new dialog's Parent, so coming back shows the cached
        // page.
        DialogFactory.Instance.DeSpwan(this.transform);
        Transform rewardTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveReward);
        rewardTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.GrandCompetitive;
    }

    public void OnClickRule()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        Transform ruleTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveRule);
        ruleTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.GrandCompetitive;
    }

    public void OnClickFamous()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        Transform famousTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveFamous);
        famousTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.GrandCompetitive;
    }

    public void OnClickDaily()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        Transform dailyTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveDailyRank);
        dailyTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.GrandCompetitive;
    }

    public void OnCloseButtonClicked()
    {
        // Cleared before Close so that OnDispose tears down the rows and the next open refetches.
        _pageInfo = null;
        Close();
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);
    }

    public void OnCDKButtonClicked()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        Transform cdkTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCDK);
        cdkTf.GetComponent<ConvertCode>().CDKGetWay = _pageInfo.cdkString;
        cdkTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.GrandCompetitive;
    }

    public void OnChallengeButtonClicked()
    {
        // If the table config or the grand-room table is missing, the energy check is skipped.
        if (Global.Instance.TableConfig != null)
        {
            S_TableConfig table = null;
            foreach (S_TableConfig item in Global.Instance.TableConfig)
            {
                if (item.id == ConfigManager.GameConfig.GrandPVPType)
                {
                    table = item;
                    break;
                }
            }

            if (table != null)
            {
                // Blocks entry when energy is below the table's minimum multiplier; the message
                // shows the cannon multiplier that ConfigManager derives from it.
                if (Global.Instance.PlayerInfo.energy < table.minMulti)
                {
                    int multi = ConfigManager.GetCannonMulti(table.minMulti);
                    string w = string.Format(Word.GrandCompetitive_CannonRule, multi);
                    MessageBox.ShowDialog(w, MessageBox.StyleEnum.OK);
                    return;
                }
            }
        }

        // A full-day window skips the hour check.
        if (_pageInfo.activeTime != FullDayTime)
        {
            DateTime beginTime = DateTime.Now.AddDays(-1);
            DateTime endTime = DateTime.Now.AddDays(-1);
            AnalysisDateTime(_pageInfo.activeTime, out beginTime, out endTime);
            // The window includes its start and excludes its end; e.g. for "10:00-22:00", entry
            // works at 21:59 but not at 22:00.
            if (!(DateTime.Now >= beginTime && DateTime.Now < endTime))
            {
                MessageBox.ShowDialog(string.Format(Word.GrandCompetitive_OpenTime, _pageInfo.activeTime),
                    MessageBox.StyleEnum.OK);
                return;
            }
        }

        // A negative canEnter calls ResetPlayerRank before the match starts.
        if (_pageInfo.canEnter < 0)
        {
            ResetPlayerRank();
        }

        // The room type reaches the game scene through Global.Context.
        GameContext context = new GameContext();
        context.RoomType = ConfigManager.GameConfig.GrandPVPType;
        Global.Instance.Context = context;

        #region 程序切换

        SceneControler.Go2GameLoading();

        #endregion

        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);
        // Cleared so the page is fetched again the next time it opens.
        _pageInfo = null;
        Utility.ReportPlayerBehavior((int)GameConfig.EventType.JoinGrandHall, Global.Instance.UID,
            Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy,
            Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// Reads "HH:mm-HH:mm" (local time today, "24:00" is midnight next). Anything else gives
    /// yesterday for both, so the window counts as closed.
    /// </summary>
    private void AnalysisDateTime(string time, out DateTime beginTime, out DateTime endTime)
    {
        beginTime = endTime = DateTime.Now.AddDays(-1);
        string[] parts = (time ?? string.Empty).Split('-', ':');
        int h1, m1, h2, m2;
        // Needs exactly four numeric fields; e.g. "08:15-20:45" gives today 08:15 to today 20:45,
        // while "8-20" splits into two parts and keeps the fallback.
        if (parts.Length == 4 && int.TryParse(parts[0], out h1) && int.TryParse(parts[1], out m1) && int.TryParse(parts[2], out h2) && int.TryParse(parts[3], out m2))
        {
            beginTime = DateTime.Today.AddHours(h1).AddMinutes(m1);
            endTime = DateTime.Today.AddHours(h2).AddMinutes(m2);
        }
    }
}
