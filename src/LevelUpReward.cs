using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward panel for a level-up or the new-player gift: lists the rewards, then flies them to the
/// avatar.
/// </summary>
public class LevelUpReward : MonoBehaviour
{
    public Text TitleText;
    public GameObject AttachmentPrefab;
    public Transform AttachmentParent;
    /// <summary>
    /// The panel receives by itself after this many seconds if the button is not clicked.
    /// </summary>
    public float ShowTime = 2f;
    public float FlyTime = 0.6f;

    private bool _isReceived;

    /// <summary>
    /// isShowLevel titles the panel with the level; isNewRoleGift titles it as the new-player gift.
    /// closeWith, if given, is a dialog closed together with this panel.
    /// </summary>
    public void Show(S_LevelUpReward reward, Vector3 targetPosition, Action onComplete, bool isShowLevel = true, bool isNewRoleGift = false, Transform closeWith = null)
    {
        _isReceived = false;
        if (TitleText != null)
        {
            TitleText.text = isNewRoleGift ? Word.NewRoleGiftBagTitle : (isShowLevel ? string.Format(Word.LevelUpReward, reward.level) : string.Empty);
        }
        ClearAttachments();
        DropInfo drop = reward.reward;
        if (drop != null)
        {
            if (drop.gold != 0)
                AddAttachment(ConfigManager.GameConfig.GoldDropID, drop.gold);
            if (drop.jewel != 0)
                AddAttachment(ConfigManager.GameConfig.DiamondDropID, drop.jewel);
            if (drop.items != null)
            {
                foreach (DropItem item in drop.items)
                    AddAttachment(item.id, item.count);
            }
        }
        gameObject.SetActive(true);
        StartCoroutine(Play(targetPosition, onComplete, closeWith));
    }

    public void OnReceiveButtonClicked()
    {
        _isReceived = true;
    }

    private IEnumerator Play(Vector3 targetPosition, Action onComplete, Transform closeWith)
    {
        float shown = 0;
        while (!_isReceived && shown < ShowTime)
        {
            shown += Time.deltaTime;
            yield return null;
        }
        if (AttachmentParent != null)
        {
            for (int i = 0; i < AttachmentParent.childCount; i++)
            {
                LeanTween.move(AttachmentParent.GetChild(i).gameObject, targetPosition, FlyTime).setEase(LeanTweenType.easeInQuad);
            }
        }
        yield return new WaitForSeconds(FlyTime);
        if (onComplete != null)
        {
            onComplete();
        }
        ClearAttachments();
        Close(closeWith);
        Close(transform);
    }

    private void AddAttachment(int id, long count)
    {
        if (AttachmentPrefab == null || AttachmentParent == null)
            return;
        GameObject go = Instantiate(AttachmentPrefab);
        go.transform.SetParent(AttachmentParent, false);
        Attachment attachment = go.GetComponent<Attachment>();
        if (attachment != null)
            attachment.SetData(id, count);
    }

    private void ClearAttachments()
    {
        if (AttachmentParent == null)
            return;
        for (int i = 0; i < AttachmentParent.childCount; i++)
        {
            Destroy(AttachmentParent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A panel spawned by DialogFactory goes back to its pool; an instantiated one is hidden and its
    /// owner destroys it.
    /// </summary>
    private static void Close(Transform trans)
    {
        if (trans == null || trans.gameObject == null)
            return;
        if (DialogFactory.Instance != null && trans.parent == DialogFactory.Instance.transform)
            DialogFactory.Instance.DeSpwan(trans);
        else
            trans.gameObject.SetActive(false);
    }
}
