/*
 * A full-screen reward popup. SetData creates one attachment row per DropItem, fills the rows 0.1
 * s apart, waits five seconds, then destroys itself and runs the completion callback. Holding the
 * mouse over a collider named DisplayCanvas ends it early through OnClickGetRewardClick, which
 * runs the same callback, kept in handle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RewardCanvas : MonoBehaviour {
    public Transform ItemsLayoutParent;
    public GameObject AttachmentPrefab;
    public Canvas BlackCanvas;
    public Canvas RewardCanvasInstance;
    public Text countDownText;

    /// <summary>
    /// Callback stored for the early-close path.
    /// </summary>
    GenericDelegate handle;

    void Awake()
    {
        // Both canvases take the main camera in Awake, before SetData runs.
        BlackCanvas.worldCamera = Camera.main;
        RewardCanvasInstance.worldCamera = Camera.main;
        SoundControler.Instance.PlaySound(SoundTypeEnum.GoldFinger);
    }

    public void SetData(List<DropItem> data,GenericDelegate onComplete = null)
    {
        handle = onComplete;
        StartCoroutine(yieldDisplay(data, onComplete));
    }

    public IEnumerator yieldDisplay(List<DropItem> data, GenericDelegate onComplete)
    {
        List<GameObject> children = new List<GameObject>();
        // All rows are created empty first, then filled one per 0.1 s; for example, three drops
        // take 0.3 s before the final wait.
        foreach (var temp in data)
        {
            GameObject go = Instantiate(AttachmentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(ItemsLayoutParent, false);
            children.Add(go);
        }
        for (int i = 0; i < data.Count; i++)
        {
            children[i].GetComponent<RewardAttachment>().SetData(data[i].id, data[i].count);
            yield return new WaitForSeconds(0.1f);
        }
        // Five one-second waits, five seconds in all.
        for (int i = 5; i > 0; i--)
        {
            yield return new WaitForSeconds(1f);
        }
        // Destroy takes effect at the end of the frame, so onComplete still runs here.
        Destroy(gameObject);
        if (onComplete != null)
        {
            onComplete();
        }
    }

    #region Input

    void Update()
    {
        // GetMouseButton is true on every frame the button is held, not just on the press.
        if (Input.GetMouseButton(0))
        {
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 pos = new Vector2(temp.x, temp.y);
            RaycastHit2D[] hits = Physics2D.RaycastAll(pos, Vector2.zero);
            bool hit = false;
            if (hits != null)
            {
                foreach (var item in hits)
                {
                    // Colliders are matched by object name; any hit named DisplayCanvas closes the
                    // popup.
                    if (item.collider != null && item.collider.transform.name == "DisplayCanvas")
                    {
                        OnClickGetRewardClick();
                    }
                }
            }
        }
    }

    public void OnClickGetRewardClick()
    {
        Destroy(this.gameObject);
        if (handle != null)
        {
            handle();
        }
    }
    #endregion Input
}
