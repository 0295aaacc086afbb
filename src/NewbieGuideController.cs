using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Tutorial overlay: copies a target UI element above a dark mask, adds a highlighted hint, and can
/// run a second step for the same jump.
/// </summary>
public class NewbieGuideController : MonoBehaviour {

    const float DelayTime = 0.4f;
    public Transform BlackImage;
    public List<GameObject> Objects;
    private int indexTip = 0;

    private const string BottomBtnTag = "BottomBtn";
    private const string SortLayerName = "NewbieGuide";
    private float OffsetX = 134;
    private float OffsetY = 72;

    public GameObject InterduceEffect;

    private JumpItem config;
    private bool isSecond = false;

    public GameObject SkipObject;

    private JumpItem GetJumpConfig(int tip)
    {
        if (Global.GuideJump == null) return null;
        foreach(JumpItem item in Global.GuideJump.dataArray)
        {
            if (item.JumpID == tip) return item;
        }
        return null;
    }
    void Start()
    {
       
    }

    public void OnDisplayTargetGuide( int tip , bool _isSecond = false)
    {
        config = GetJumpConfig(tip);

        // The new-player gift step cannot be skipped.
        SkipObject.SetActive(!(tip == ConfigManager.GameConfig.NewRoleGiftJumpID));
		RectTransform btn = SkipObject.GetComponent<RectTransform>();
        // In the second step of the private room guide the skip button moves to the bottom-left,
        // presumably to stay clear of the highlighted element.
        if (tip == ConfigManager.GameConfig.PrivateRoomJumpID && _isSecond)
        {
            btn.anchorMax = new Vector2(0, 0);
            btn.anchorMin = new Vector2(0, 0);
            btn.anchoredPosition = new Vector3(OffsetX, OffsetY, 0);
        }
        else
        {
            btn.anchorMax = new Vector2(1, 0);
            btn.anchorMin = new Vector2(1, 0);
            btn.anchoredPosition = new Vector3(-OffsetX, OffsetY, 0);
        }
        isSecond = _isSecond;
        if (config == null)
        {
            Reset();
            return;
        }

        // A step index of 0 means there is no step, which also makes Objects[0] impossible to
        // highlight.
        int index = isSecond ? config.second : config.First;

        if (index == 0) { Reset(); return; }

        // Delayed so the target has been laid out before its position is copied.
        LeanTween.delayedCall(DelayTime, () =>
        {
            GameObject targetObject = Objects[index];
            GameObject tempGuide = GameObject.Instantiate(targetObject, targetObject.transform.position, Quaternion.identity, BlackImage);
            RectTransform rectT = tempGuide.GetComponent<RectTransform>();
            if(rectT != null)
            {
                rectT.sizeDelta = targetObject.GetComponent<RectTransform>().sizeDelta;
            }
            // The copy's images must not be recovered while the tutorial holds them.
            SetGuideRecovery(tempGuide.transform);
            RemoveComponent(tempGuide);
            Button temp = null;
            temp = tempGuide.GetComponent<Button>();
            if (temp == null)
            {
                temp = tempGuide.AddComponent<Button>();
            }
            // Tapping the highlighted copy ends the step and may chain to the second one.
            temp.onClick.AddListener(Reset);
            // Checks this controller rather than the copy; the GetComponent calls below throw if
            // the copy gets no sort layer.
            FxSortLayer fxsort = GetComponent<FxSortLayer>();
            if (fxsort == null)
            {
                tempGuide.AddComponent<FxSortLayer>();  
            }
            tempGuide.GetComponent<FxSortLayer>().SortLayerName = SortLayerName;
            tempGuide.GetComponent<FxSortLayer>().SortingOrder = 2;
            StartCoroutine(AddInterduceEffect(BlackImage , tempGuide.transform.position, _isSecond));
        });
        
    }

    private void SetGuideRecovery(Transform targetTransform)
    {
        WebpImage temp = targetTransform.GetComponent<WebpImage>();
        SpineWebp spineTemp = targetTransform.GetComponent<SpineWebp>();
        if (temp != null)
        {
            temp.NeedRecovery = false;
        }
        else if(spineTemp != null)
        {
            spineTemp.NeedRecovery = false;
        }
        WebpImage[] images = VisualTreeHelper.FindChildren<WebpImage>(targetTransform);
        foreach(WebpImage image in images)
        {
            image.NeedRecovery = false;
        }

        SpineWebp[] spines = VisualTreeHelper.FindChildren<SpineWebp>(targetTransform);
        foreach(SpineWebp item in spines)
        {
            item.NeedRecovery = false;
        }
    }

    IEnumerator AddInterduceEffect(Transform parent , Vector3 targetPosition , bool isSecond)
    {
        // Waits one frame so the copy's position has settled before the hint effect is placed.
        yield return null;
        GameObject effect = GameObject.Instantiate(InterduceEffect, targetPosition, Quaternion.identity, parent);
        effect.transform.localPosition = targetPosition;

        if (isSecond || string.IsNullOrEmpty(config.Introduce))
        {
            effect.GetComponent<NewbieGuideUI>().SetData(false, config.Introduce, config.IsRight == 1, true);
        }
        else
        {
            effect.GetComponent<NewbieGuideUI>().SetData(true, config.Introduce, config.IsRight == 1, true);
        }

        // For these two jumps the arrow is mirrored to point the other way.
        if (config.JumpID == ConfigManager.GameConfig.NewRoleGiftJumpID || config.JumpID == ConfigManager.GameConfig.PrivateRoomJumpID)
        {
            Transform arrow = VisualTreeHelper.FindChild(effect.transform, "Arrow");
            Vector3 temp = arrow.localPosition;
            temp.x = -temp.x;
            arrow.localPosition = temp;
            arrow.localRotation = Quaternion.Euler(new Vector3(0, 180, 50));
        }
    }

    public void Reset()
    {
        if (BlackImage.childCount > 0)
        {
            for (int i = 0; i < BlackImage.childCount; i++)
            {
                GameObject.Destroy(BlackImage.GetChild(i).gameObject);
            }
        }
        // After the first step, the second step is scheduled if one is configured.
        if (!isSecond && config != null && config.second != 0)
        {
            LeanTween.delayedCall(0.5f, () =>
            {
                MainPageControler.Instance.OnDisplayNewbieGuide(config.JumpID, true);

            });
        }
        // The pending target is cleared only when the guide is finished; while a second step is
        // pending it is kept.
        MainPageControler.Instance.TargetTip = (isSecond || config == null || config.second == 0) ? 0 : MainPageControler.Instance.TargetTip;
        isSecond = false;
        gameObject.SetActive(false);
    }

    private void RemoveComponent(GameObject guide)
    {
        ButtonScaler temp = guide.GetComponent<ButtonScaler>();
        if (temp != null)
        {
            GameObject.Destroy(temp);
        }
    }

    /* **************** 按键方法 **************** */
    public void OnSkipGuideClick()
    {
        if (BlackImage.childCount > 0)
        {
            for (int i = 0; i < BlackImage.childCount; i++)
            {
                GameObject.Destroy(BlackImage.GetChild(i).gameObject);
            }
        }
        MainPageControler.Instance.TargetTip = 0;
        isSecond = false;
        gameObject.SetActive(false);
    }
}
