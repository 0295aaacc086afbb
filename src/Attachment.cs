/*
 * Shows one reward or prop as an icon with an amount label and, on a short held press, opens a
 * reward popup above itself. Either SetData overload fills the icon and text, but only the string
 * overload stores a title and drop list and lets a popup open. A pointer-down starts a coroutine
 * that times the hold with Input.GetMouseButton(0) and calls OnCreatePoP once the hold reaches
 * PressTime. The same coroutine then destroys the popup when the button is released. The pop field
 * keeps at most one popup open per item.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Attachment:MonoBehaviour,IPointerDownHandler
{
    private GameObject pop = null;
    private  bool isDisplayReward= false;
    public Image PropImage;
    public Text NumText;
    List<DropItem> dropItems;
    public GameObject Popwindow;
    private Vector3 self;
    public Text DisPlayName;
    public string PopParent = string.Empty;
    /// <summary>
    /// Seconds the left mouse button must stay down before the popup is built, compared against
    /// time summed each frame from Time.deltaTime.
    /// </summary>
    private readonly float PressTime = 0.15f;
    /// <summary>
    /// Vertical offset added to this item's world y so the popup sits above it.
    /// </summary>
    private float heigher = 120.0f;

    private string Title = string.Empty;
    private string Name = string.Empty;

    private void Start()
    {

    }
    

    /// <summary>
    /// Clears isDisplayReward, so a long press never opens a popup after this overload is used. Ids
    /// 215 to 219 map to gift sprites 1 to 5, e.g. 217 gives 217 - 215 + 1 = 3; every other id
    /// loads a prop sprite by id.
    /// </summary>
    public void SetData(int id, long count, bool needMulti = false, string Name = "")
    {
        isDisplayReward = false;
        if(id>=215&&id<=219)
        {
            PropImage.sprite = ResourcesManager.LoadGiftSprite(id - 215 + 1);
        }
        else
        {
            PropImage.sprite = ResourcesManager.LoadPropsSprite(id);
        }
        // The telephone-fare id is formatted with its own converter, with count cast to int; other
        // ids use the number converter, and needMulti puts "x" in front of either result.
        if(id == ConfigManager.GameConfig.TelephoneFare)
        {
            if (needMulti)
            {
                NumText.text = string.Format("x{0}", Utility.ConvertTelephoneFare2String((int)count));
            }
            else
            {
                NumText.text = Utility.ConvertTelephoneFare2String((int)count);
            }
        }
        else
        {
            if (needMulti)
            {
                NumText.text = string.Format("x{0}", Utility.ConvertNumber2String(count));
            }
            else
            {
                NumText.text = Utility.ConvertNumber2String(count);
            } 
        }
        if(DisPlayName!=null)
        {
            DisPlayName.text = Name;
        }
    }

    /// <summary>
    /// Content is shown exactly as passed, and name becomes both the label and the popup title, so
    /// a null or empty name later stops the popup from opening.
    /// </summary>
    public void SetData(int id, string content, List<DropItem> items = null, bool needMulti = false, string name = "")
    {
        Title = name;
        dropItems = items;
        isDisplayReward = true;
        if (id >= 215 && id <= 219)
        {
            PropImage.sprite = ResourcesManager.LoadGiftSprite(id - 215 + 1);
        }
        else
        {
            PropImage.sprite = ResourcesManager.LoadPropsSprite(id);
        }
        if(needMulti)
        {
            NumText.text = string.Format("x{0}",content);
        }
        else
        {
            NumText.text = content;
        }
        if(DisPlayName!=null)
        {
            DisPlayName.text = name;
        }
    }

    /// <summary>
    /// Each guard returns silently, so a popup needs reward mode, a drop list, a prefab, no popup
    /// already open, a title and a parent name; the parent is then looked up by that name through
    /// VisualTreeHelper.
    /// </summary>
    public void OnCreatePoP()
    {
        if(!isDisplayReward||dropItems == null||Popwindow == null)
        {
            return;
        }

        if(pop!=null)
        {
            return;
        }
        if(string.IsNullOrEmpty(Title))
        {
            return;
        }
        if(string.IsNullOrEmpty(PopParent))
        {
            return;
        }
        var parent = VisualTreeHelper.FindParent(transform, PopParent);
        pop = Instantiate(Popwindow,parent);
        pop.transform.position = new Vector3(transform.position.x, transform.position.y + heigher,transform.position.z);
        pop.GetComponent<RewardPopwindow>().SetData(Title, dropItems, 0, 0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(OnDisplayPopwindow());
    }

    /// <summary>
    /// Releasing before PressTime leaves bKey true, so the second loop is skipped and nothing
    /// opens. After a popup is made, the second loop waits for release and destroys it, ending once
    /// the destroyed pop compares equal to null. If OnCreatePoP returned early, pop is null and the
    /// second loop is skipped.
    /// </summary>
    IEnumerator OnDisplayPopwindow()
    {
        var bKey = true;
        float time = 0;
        while(bKey && Input.GetMouseButton(0))
        {
            time += Time.deltaTime;
            if(time >= PressTime)
            {
                bKey = false;
                time = 0;
                OnCreatePoP();
            }
            yield return null;
        }

        while(!bKey && pop!= null)
        {
            if(!Input.GetMouseButton(0))
            {
                Destroy(pop);
            }
            yield return null;
        }
        yield break;
    }
}
