/*
 * Multiplier popup shown for a boss reward. Start reads the cannon given by SetLucklyNumber, so
 * that call must come first for the popup to take the full-size, local-player look. It starts
 * every mask and, after a delay, unrolls the first mask to the first digit. A coroutine waits
 * until no mask reports ListState, then shrinks the object, gives the reward on the local cannon
 * if its conditions hold, and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombBossMulti : MonoBehaviour
{
    public GameObject effect;
    public GameObject Animation;
    private long Fishprice;
    private Cannon _Me;
    private bool CannonIsMe;
    private Vector3 NotMe = new Vector3(0.4f,0.4f,0.4f);
    public List<BossMultiMask> items;
    /// <summary>
    /// These are default digits that SetLucklyNumber replaces.
    /// </summary>
    public List<int> listNumber = new List<int>() { 2,8,1,7};
    public GenericDelegate<bool> OnStartMulti;
    private float DelayTime = 1f;
    // Use this for initialization
    void Start()
    {
        CannonIsMe = _Me != null && _Me.IsMe;
        transform.localScale = CannonIsMe ? Vector3.one : NotMe;
        effect.SetActive(CannonIsMe);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].OnStartMultiInvolke();
        }
        LeanTween.delayedCall(DelayTime, () =>
        {
            StartCoroutine(OnCloseOneByOne(listNumber));
        });
        StartCoroutine(CheckIsClose());
    }
    private bool CheckState()
    {
        foreach (var item in items)
        {
            if(item.ListState)
                return !item.ListState;
        }
        return true;
    }

    IEnumerator CheckIsClose()
    {
        yield return new WaitUntil(CheckState);
        yield return new WaitForSeconds(2f);
        // Shrinks to zero over 0.3s. The 0.5s wait below lets the shrink finish before the reward
        // and Destroy.
        LeanTween.scale(gameObject,
                Vector3.zero,
                0.3f)
            .setFrom(transform.localScale)
            .setEase(LeanTweenType.easeInExpo);

        yield return new WaitForSeconds(0.5f);
        if (BoomParkControler.Controler != null && _Me != null && _Me.IsMe && Fishprice > 0)
        {
            _Me.ShowBombParkReward(1,(int) Fishprice);
        }
       
        Destroy(gameObject);
    }
    public void SetLucklyNumber(int number,long money,Cannon me)
    {
        Fishprice = money;
        _Me = me;
         listNumber.Clear();
        listNumber = Utility.CutNumberOneByOne(listNumber, number);
    }
    void Awake()
    {
      
    }

    IEnumerator OnCloseOneByOne(List<int> list)
    {
        // Only the first mask is unrolled here, using the first digit, so both lists must be
        // non-empty.
        items[0].OnUnRolling(true, list[0]);
        yield return null;

        
    }

    void OnDestroy()
    {
        _Me = null;
        Fishprice = 0;
    }
}
