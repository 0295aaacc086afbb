/*
 * Drives a crystal-forging dialog plus two list-row views: GFWeeklyRankItem shows a ranking row
 * and GoldFingerForgItem shows one forging recipe in the rule list. In GoldFingerFrog the player
 * places owned crystals into positions tracked by a CrystalCalculator. Each placement change sends
 * a check request, and the check reply turns the start and +/- buttons on or off through
 * IsStartForgEnable. StartFrog sends the same position list with a chosen repeat count. A compose
 * result for the local player plays an effect, shows the loot, then reloads the calculator from
 * the returned bag and updates player currency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using SimpleJson;


/// <summary>
/// Row view for one S_GFScoreListItem: rank badge and number, nickname, score, pool percent and a
/// single reward icon.
/// </summary>
public class GFWeeklyRankItem : EnhancedUI.ListItemBase
{
    public Image RankImage;
    public Text RankText;
    public Text UIDtext;
    public Text ScoreText;
    public Text PoolPercentText;
    public Image PropImage;
    public Text PropCountText;
    public List<Sprite> RankSprite;

    public override void SetData(object objectData)
    {
        var data = objectData as S_GFScoreListItem;
        if (data != null)
        {
            // Indexes past the last sprite reuse the last one. With 3 sprites, index 7 shows
            // sprite 2 while the text still reads 8.
            var index = data.index >= RankSprite.Count ? RankSprite.Count - 1 : data.index;
            RankImage.sprite = RankSprite[index];
            RankText.text = (data.index + 1).ToString();
            UIDtext.text = data.nickname;
            ScoreText.text = data.score.ToString();
            PoolPercentText.text = $"{data.percent}%";
            // Only one reward is shown, picked in order: gold, then jewel, then the first item
            // with a positive count. If none match, the image and count keep their previous
            // values.
            if (data.rewardInfo.gold>0)
            {
                PropImage.sprite = ResourcesManager.LoadPropsSprite(ConfigManager.GameConfig.GoldDropID);
                PropCountText.text = Utility.ConvertNumber2String(data.rewardInfo.gold);
            }
            else if (data.rewardInfo.jewel > 0)
            {
                PropImage.sprite = ResourcesManager.LoadPropsSprite(ConfigManager.GameConfig.DiamondDropID);
                PropCountText.text = Utility.ConvertNumber2String(data.rewardInfo.jewel);
            }
            else if (data.rewardInfo.items != null && data.rewardInfo.items.Count > 0)
            {
                foreach (var dropItem in data.rewardInfo.items)
                {
                    if (dropItem.count>0)
                    {
                        PropImage.sprite = ResourcesManager.LoadPropsSprite(dropItem.id);
                        PropCountText.text = dropItem.count.ToString();
                        break;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Row view for a GoldFingerConfigList entry, showing its input stones and its compose rewards.
/// </summary>
public class GoldFingerForgItem : EnhancedUI.ListItemBase
{
    public List<Image> StoneImage;
    public List<RewardAttachment> Attachments;
    public override void SetData(object objectData)
    {
        var data = objectData as GoldFingerConfigList;
        // A stone slot is shown only if data.stone has an entry at that index. Extra slots are
        // hidden, and stones beyond the slot count are not shown.
        for (int i = 0; i < StoneImage.Count; i++)
        {
            if (data.stone.Count>i)
            {
                StoneImage[i].gameObject.SetActive(true);
                StoneImage[i].sprite = ResourcesManager.LoadPropsSprite(data.stone[i]);
            }
            else
            {
                StoneImage[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < Attachments.Count; i++)
        {
            // For type 0 the shown id is mapped without changing the data, so a row bound again
            // shows the same reward.
            if (data.compose.Count>i)
            {
                Attachments[i].gameObject.SetActive(true);
                var id = data.compose[i].id;
                if (data.compose[i].type==0)
                {
                    // Id 0 becomes DiamondDropID and any other id becomes GoldDropID.
                    id = data.compose[i].id == 0 ? ConfigManager.GameConfig.DiamondDropID : ConfigManager.GameConfig.GoldDropID;
                }
                Attachments[i].SetData(id,data.compose[i].count);
            }
            else
            {
                Attachments[i].gameObject.SetActive(false);
            }
        }
    }
}

public class GoldFingerFrog : DialogBase
{
    /// <summary>
    /// Id sent by the selection popup that means "empty the current position" rather than a crystal
    /// type.
    /// </summary>
    private const int CLEARE_CRYSTAL_ID = 4;
    /// <summary>
    /// Marks both "no position chosen" for _currentID and an empty position in Position_Type_Map,
    /// which GetCheckParameter turns into 0.
    /// </summary>
    private const int INVALIDE_TYPE = -1;

    public List<Image> Crystals;
    public List<Sprite> CrystalSprite;
    public Sprite AddSprite;
    public GameObject CrystalSelection;
    public List<Text> CrystalSelectionCounts;
    public List<Text> CrystalOwnTexts;
    public List<Text> CrystalPlaceHoldCountTexts;

    public GameObject FrogButton;
    public Text Tips;
    public Material GrayMaterial;

    /// <summary>
    /// True while the CrystalCompose coroutine runs; OnClickCloseButton refuses to close during
    /// that time.
    /// </summary>
    private bool _isFroging = false;
    public GameObject FrogFX;
    public GameObject AttachmentPrefab;
    public Transform AttachmentParent;

    [HideInInspector]
    public GenericDelegate CloseHandler;

    /// <summary>
    /// Created in OnCreate. It must exist before SetData, UpdateCrystalCount or enabling
    /// IsStartForgEnable, which all read it.
    /// </summary>
    private CrystalCalculator Calculator;

    /// <summary>
    /// Tip text taken from SetData's "content" field and restored after each compose.
    /// </summary>
    private string DefaultTips;

    public Text FrogTimesText;

    public Button IncreaseButton;
    public Button DecreaseButton;
    private bool IsButtonDown;

    /// <summary>
    /// Holds the single repeat coroutine for the +/- buttons so it can be stopped on release.
    /// </summary>
    private Coroutine RunningCorotine;

    private void Awake()
    {
        // Uses pointer down/up instead of click so holding a button can repeat the step.
        EventTriggerListener.Get(IncreaseButton.gameObject).onDown = OnIncreaseButtonDown;
        EventTriggerListener.Get(IncreaseButton.gameObject).onUp = OnIncreaseButtonUp;
        EventTriggerListener.Get(DecreaseButton.gameObject).onDown = OnDecreaseButtonDown;
        EventTriggerListener.Get(DecreaseButton.gameObject).onUp = OnDecreaseButtonUp;
    }

    #region FrogRule

    public GameObject RuleViewObject;
    public Image ButtonImage;
    public Sprite RuleButtonSprite;
    public Sprite FrogButtonSprite;

    private bool openRuleView;
    /// <summary>
    /// Opening the rule view requests the rule config through GameControler and swaps the button
    /// sprite; closing it resets the scroller.
    /// </summary>
    public bool OpenRuleView
    {
        get { return openRuleView; }
        set
        {
            openRuleView = value;
            RuleViewObject.SetActive(value);
            ButtonImage.sprite = value ? FrogButtonSprite : RuleButtonSprite;
            if (value == true)
            {
                GameControler.Instance.GetFrogRuleConfig();
            }
            else
            {
                ListBox.Reset();
            }
        }
    }

    public EnhancedScroller ListBox;

    private float FrogItemHeight = 76;

    public void OnFrogStoneDealWith(JsonObject json)
    {
        Debug.Log(json);
        // On an error reply nothing is reloaded, so the list keeps its previous rows.
        GoldFingerFrogConfig frog = Newtonsoft.Json.JsonConvert.DeserializeObject<GoldFingerFrogConfig>(json.ToString());
        if (frog.error == false)
        {
            ListBox.Reload(Utility.ToObjects<GoldFingerConfigList>(frog.goldCompose), FrogItemHeight);
        }
    }

    public void OnChangeViewClick()
    {
        OpenRuleView = !OpenRuleView;
    }
    #endregion

    private void OnIncreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        // Stops any earlier repeat first so two coroutines never change the count together.
        StopDetection();
        RunningCorotine = StartCoroutine(DetectAction(true));
    }
    private void OnIncreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
        StopDetection();
    }

    private void OnDecreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StopDetection();
        RunningCorotine = StartCoroutine(DetectAction(false));
    }
    private void OnDecreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
        StopDetection();
    }

    private void StopDetection()
    {
        if (RunningCorotine != null)
        {
            StopCoroutine(RunningCorotine);
            RunningCorotine = null;
        }
    }

    /// <summary>
    /// Takes one step at once, waits 0.5 s, then repeats every 0.1 s while held. Holding for 1 s
    /// gives roughly seven steps, at 0, 0.5, 0.6 … 1.0 s.
    /// </summary>
    private IEnumerator DetectAction(bool isIncrease)
    {
        // No step is taken while forging is disabled.
        if (IsStartForgEnable == false)
        {
            yield break;
        }
        if (isIncrease)
        {
            InCrease();
        }
        else
        {
            DeCrease();
        }
        yield return new WaitForSeconds(0.5f);
        // Re-checking the flag ends the repeat when DeCrease reaches 0 and disables forging.
        while (IsButtonDown && IsStartForgEnable)
        {
            if (isIncrease)
            {
                InCrease();
            }
            else
            {
                DeCrease();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// After each change it rewrites the "times/total" label from the calculator and refreshes all
    /// crystal texts.
    /// </summary>
    public void InCrease()
    {
        Calculator.Increase();
        var totle = Calculator.TotleFrogCount;
        int forgTimes = Calculator.ForgTimes;
        FrogTimesText.text = string.Format("{0}/{1}", forgTimes, totle);
        UpdateCrystalCount();
    }

    public void DeCrease()
    {
        Calculator.Decrease();
        var totle = Calculator.TotleFrogCount;
        int forgTimes = Calculator.ForgTimes;
        FrogTimesText.text = string.Format("{0}/{1}", forgTimes, totle);
        UpdateCrystalCount();

        //当减到0的时候, 需要变灰,显示0
        if (forgTimes == 0)
        {
            // Setting false also shows "0/0" and greys the buttons. Only a later successful check
            // reply turns them back on.
            IsStartForgEnable = false;
        }
    }


    #region DialogBase

    /// <summary>
    /// Starting disabled greys the buttons and shows "0/0" before any data arrives.
    /// </summary>
    protected override void OnCreate()
    {
        Calculator = new CrystalCalculator();
        IsStartForgEnable = false;
    }

    protected override void OnDispose()
    {
        // Resets the buttons and texts and clears the tip before CloseHandler is notified.
        IsStartForgEnable = false;
        UpdateCrystalCount();
        Tips.text = string.Empty;
        if (CloseHandler != null)
        {
            CloseHandler();
        }
    }
    #endregion


    #region Crystal

    /// <summary>
    /// Position being edited, set from a clicked placeholder or from the first empty position.
    /// </summary>
    private int _currentID = INVALIDE_TYPE;

    public void OnCrystalAddClick(int id)
    {
        _currentID = id;
        
        ShowCrystalSelection(id);
    }


    /// <summary>
    /// 点击备选框内的水晶.
    /// </summary>
    /// <param name="id"></param>
    public void OnCrystalSelectionClick(int id)
    {
        Calculator.Modify2OneCount();

        // The clear option returns every crystal at the current position to the owned counts.
        if (id == CLEARE_CRYSTAL_ID)
        {
            Calculator.RemoveCrystalFromPosition2Own(_currentID, Calculator.Position_Count_Map[_currentID]);
        }
        else
        {
            //如果现有位置有水晶
            if (Calculator.Position_Count_Map[_currentID] > 0)
            {
                // Emptying the position first makes a pick replace the old crystal instead of
                // stacking. If the position held type 2 and type 1 is picked, type 2 goes back to
                // owned and one type 1 is placed, but only if at least one is owned; otherwise the
                // position ends up empty.
                Calculator.RemoveCrystalFromPosition2Own(_currentID,Calculator.Position_Count_Map[_currentID]);                
            }
            //如果可选区水晶数量大于0.
            if (Calculator.RemainTypeIndex_Count_Map[id] > 0)
            {
                Calculator.AddCrystalFromOwn2Position(_currentID, id, 1);
                CrystalSelection.SetActive(false);
            }
        }
        UpdateCrystalCount();
        CrystalSelection.SetActive(false);
        // Each placement change triggers a server check, whose reply in
        // OnCheckStoneComposeCallBack decides whether forging is enabled.
        CheckStone();
    }

    /// <summary>
    /// 点击单列的水晶.
    /// </summary>
    /// <param name="id"></param>
    public void OnOwnCrystalClick(int id)
    {
        // Clicking an owned crystal fills the first empty position the calculator reports. With no
        // empty position the click does nothing.
        int? emptyPosition = Calculator.GetEmptyPositionId();
        if (emptyPosition.HasValue)
        {
            _currentID = emptyPosition.Value;
            OnCrystalSelectionClick(id);
        }
    }

    private Vector3 GetSelectionPotion(int id)
    {
        var target = Crystals[id];
        // The popup sits 60 units above the placeholder, in world position.
        return new Vector3(target.transform.position.x, target.transform.position.y + 60, 0);
    }
    #endregion

    private void ShowCrystalSelection(int id)
    {
        var position = GetSelectionPotion(id);
        // Counts are refreshed before the popup shows so its numbers are current.
        UpdateCrystalCount();
        CrystalSelection.SetActive(true);
        CrystalSelection.transform.position = position;
    }

    /// <summary>
    /// Type-indexed texts follow RemainTypeIndex_Count_Map and placeholders follow
    /// Position_Count_Map, so each UI list needs at least as many entries as its array. Empty
    /// positions show AddSprite and no number; filled ones show their type's sprite and count.
    /// </summary>
    private void UpdateCrystalCount()
    {
        for (int i = 0; i < Calculator.RemainTypeIndex_Count_Map.Length; i++)
        {
            CrystalSelectionCounts[i].text = Calculator.RemainTypeIndex_Count_Map[i].ToString();
            CrystalOwnTexts[i].text = Calculator.RemainTypeIndex_Count_Map[i].ToString();
        }

        for (int i = 0; i < Calculator.Position_Count_Map.Length; i++)
        {
            if (Calculator.Position_Count_Map[i] > 0)
            {
                CrystalPlaceHoldCountTexts[i].text = Calculator.Position_Count_Map[i].ToString();
                Crystals[i].sprite = CrystalSprite[Calculator.Position_Type_Map[i]];
            }
            else
            {
                CrystalPlaceHoldCountTexts[i].text = string.Empty;
                Crystals[i].sprite = AddSprite;
            }
        }
    }

    public void StartFrog()
    {
        // Sends the same id list as the check, plus the chosen number of repeats.
        GameControler.Instance.UseStoneCompose(GetCheckParameter(), Calculator.ForgTimes); //炼制次数.
    }

    public void OnClickCloseButton()
    {
        // Closing is ignored while the compose animation runs.
        if (!_isFroging)
        {
            DialogFactory.Instance.DeSpwan(transform);
        }
    }

    public void SetData(JsonObject json)
    {
        Calculator.SetData(json);

        DefaultTips = ((JsonObject)json["content"]).ToString();
        Tips.text = DefaultTips;
        UpdateCrystalCount();

        //设置默认炼制按钮.
        var image = FrogButton.GetComponent<Image>();
        // Only the material is set here; the start button stays grey until a check reply succeeds.
        image.material = GrayMaterial;
    }

    public void OnCheckStoneComposeCallBack(JsonObject json)
    {
        var header = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Any error disables forging. WITH_OUT_OP_TARGET shows the server's composeInfo in the tip
        // instead of a dialog. Codes not listed produce no dialog.
        if (header.error)
        {
            string alertMsg = string.Empty;
            switch ((ServerErrorCode)header.code)
            {
                case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                    alertMsg = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case ServerErrorCode.WITH_OUT_OP_TARGET:
                    IsStartForgEnable = false;
                    Tips.text=((JsonObject)json["composeInfo"]).ToString();
                    break;
                case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                    alertMsg = Word.GF_TARGET_COUNT_TOO_LESS;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER:
                    alertMsg = Word.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    alertMsg = header.msg;
                    break;
                default:
                    break;
            }
            IsStartForgEnable = false;
            if (!string.IsNullOrEmpty(alertMsg))
            { 
                MessageBox.ShowDialog(alertMsg,MessageBox.StyleEnum.OK,null);
            }
        }
        else
        {
            // Enabling also resets the repeat count to 1 through the property setter.
            IsStartForgEnable = true;
            Tips.text = ((JsonObject)json["composeInfo"]).ToString();
        }
        Debug.Log(json);
    }

    public void CheckStone()
    {
        GameControler.Instance.CheckStoneCompose(GetCheckParameter());
    }

    /// <summary>
    /// Works on a copy, so the calculator's map is untouched. An empty position becomes 0 and type
    /// t becomes 233 + t, so [1, -1, 3, 0] yields [234, 0, 236, 233].
    /// </summary>
    public List<int> GetCheckParameter()
    {
        //检查是否可炼制
        List<int> compose = new List<int>(Calculator.Position_Type_Map);
        for (int i = 0; i < compose.Count; i++)
        {
            if (compose[i] == INVALIDE_TYPE)
            {
                compose[i] = 0;
            }
            else
            {
                compose[i] += 233;
            }
        }

        return compose;
    }

    public void OnUseStoneComposeCallBack(JsonObject json)
    {
        var header = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Only error replies are acted on here; a reply without an error does nothing in this
        // method.
        if (header.error)
        {
            string alertMsg = string.Empty;
            switch ((ServerErrorCode)header.code)
            {
                case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                    alertMsg = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                    alertMsg = Word.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER:
                    alertMsg = Word.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_ROLE_IN_MANAGER:
                    alertMsg = Word.FA_ERROR_HAVE_NO_ROLE_IN_MANAGER;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    alertMsg = header.msg;
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(alertMsg))
            {
                MessageBox.ShowDialog(alertMsg, MessageBox.StyleEnum.OK, null);
            }
        }
    }

    public void onUseStoneCompose(JsonObject json)
    {
        Debug.Log(json);
        S_StoneComposeInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_StoneComposeInfo>(json.ToString());
        //播放动画.
        if (info.uid == Global.Instance.UID)
        {
            StartCoroutine(CrystalCompose(info, json));
        }
    }

    /// <summary>
    /// Runs the effect for 1.3 s, spawns a loot icon for gold, jewel and each item, and waits 1 s.
    /// It then empties the positions, reloads owned counts from the reply's bag, removes the icons
    /// and updates the player's bag and currency. Forging stays disabled until the next placement
    /// passes a check.
    /// </summary>
    private IEnumerator CrystalCompose(S_StoneComposeInfo info, JsonObject json)
    {
        _isFroging = true;
        IsStartForgEnable = false;
        FrogFX.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        FrogFX.SetActive(false);

        if (info.lootInfo!=null)
        {
            if (info.lootInfo.gold!=0)
            {
                Debug.Log(string.Format("Gold {0}", info.lootInfo.gold));
                var lootGo = Instantiate(AttachmentPrefab);
                lootGo.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.GoldDropID, (int)info.lootInfo.gold);
                lootGo.transform.SetParent(AttachmentParent, false);
            }
            if (info.lootInfo.jewel!=0)
            {
                var lootGo = Instantiate(AttachmentPrefab);
                lootGo.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.DiamondDropID, info.lootInfo.jewel);
                lootGo.transform.SetParent(AttachmentParent, false);
            }
            if (info.lootInfo.items != null)
            {
                foreach (var item in info.lootInfo.items)
                {
                    var lootGo = Instantiate(AttachmentPrefab);
                    lootGo.GetComponent<Attachment>().SetData(item.id, item.count);
                    lootGo.transform.SetParent(AttachmentParent, false);
                }
            }
        }

        yield return new WaitForSeconds(1.0f);
        Calculator.CleaerAllPositionCrystal();
        Calculator.SetData(info.bag);

        UpdateCrystalCount();

        Tips.text = DefaultTips;

        // Loot icons are removed only after their 1 s display.
        ClearLayoutParent();

        GameControler.Instance.onGetPlayerBag(json);
        if (GameControler.Instance.Me != null)
        {
            GameControler.Instance.Me.Gold = info.money;
            GameControler.Instance.Me.Diamond = info.jewel;
        }
        Global.Instance.OnPlayerInfoChanged();

        _isFroging = false;

    }

    private void ClearLayoutParent()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink inside this
        // loop and every child is visited.
        for (int i = 0; i < AttachmentParent.childCount; ++i)
        {
            Destroy(AttachmentParent.GetChild(i).gameObject);
        }
    }

    private bool _isStartForgEnable;

    /// <summary>
    /// One switch for the start button and both +/- buttons: it toggles their Button components and
    /// the grey material. Enabling resets ForgTimes to 1 and shows "1/total"; disabling shows "0/0"
    /// but leaves ForgTimes unchanged.
    /// </summary>
    private bool IsStartForgEnable
    {
        get
        {
            return _isStartForgEnable;
        }
        set
        {
            // The pointer hooks set in Awake are separate from the Button component, which is why
            // DetectAction checks this flag itself.
            FrogButton.GetComponent<Button>().enabled = value;
            FrogButton.GetComponent<Image>().material = value ? null : GrayMaterial;

#region DetectButton
            IncreaseButton.GetComponent<Image>().material = value ? null : GrayMaterial;
            IncreaseButton.GetComponent<Button>().enabled = value;
            DecreaseButton.GetComponent<Image>().material = value ? null : GrayMaterial;
            DecreaseButton.GetComponent<Button>().enabled = value;

            //默认设置为1.
            if (value)
            {
                Calculator.ForgTimes = 1;
                FrogTimesText.text = string.Format("{0}/{1}", Calculator.ForgTimes, Calculator.TotleFrogCount);
            }
            else
            {
                FrogTimesText.text = string.Format("{0}/{1}", 0, 0);
            }

            _isStartForgEnable = value;
            #endregion
        }
    }
}
