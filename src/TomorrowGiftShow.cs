/*
 * Content panel for the next-day gift: shows up to four rewards and either a claim image or a
 * countdown to when the gift can be taken. Show deserializes the whole JSON into the page info,
 * builds the reward list and picks the claim state. The countdown runs as a coroutine that Show
 * restarts and Clean stops. Clean also removes the spawned attachments and blanks the timer text.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//明日礼包
public class TomorrowGiftShow : MonoBehaviour, ContentInfo
{

    public GameObject TimeBackground; //时间背景图片
    public GameObject AttachmentPrefab;
    const int MaxGiftCount = 4;
    public Transform Container;

    private Coroutine _countDownCoroutine;

    public GameObject ActionImage;

    public Text LeftTimeText;

    public void Show(JsonObject json, GenericDelegate<S_TradeItem> handle)
    {
        Debug.Log(json);
        // The page info is read from the whole object, not from a nested key.
        S_TommowGiftPageInfo info = JsonConvert.DeserializeObject<S_TommowGiftPageInfo>(json.ToString());
        List<DropItem> drops = new List<DropItem>();
        if(info.rewardInfo.gold != 0)
        {
            drops.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID , count = (int)info.rewardInfo.gold });
        }

        if(info.rewardInfo.jewel != 0)
        {
            drops.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.rewardInfo.jewel });
        }

        // Items are optional here; gold and jewel still show when the list is missing.
        if(info.rewardInfo.items != null)
        {
            drops.AddRange(info.rewardInfo.items);
        }

		// Only the first MaxGiftCount drops are shown: with gold, jewels and three items, the last
		// item is dropped.
		for (int i = 0;i < drops.Count;++i)
		{
			if(i >= MaxGiftCount)
			{
				break;
			}
			GameObject attachment = Instantiate(AttachmentPrefab,Container,false);
			attachment.GetComponent<Attachment>().SetData(drops[i].id,drops[i].count, true , string.Empty);
		}

        if (info.canReward)
        {
            TimeBackground.SetActive(false);
            ActionImage.gameObject.SetActive(true);
        }
        else
        {
            TimeBackground.SetActive(true);
            // Remaining time is the reward time converted by Utility.ConvertIntDateTime minus
            // local now.
            DateTime time = Utility.ConvertIntDateTime(info.rewardTime);
            DateTime nowTime = DateTime.Now;
            TimeSpan remainTimeSpan = time - nowTime;
            // Any running countdown is stopped first so only one coroutine writes LeftTimeText.
            if (_countDownCoroutine != null)
            {
                StopCoroutine(_countDownCoroutine);
                _countDownCoroutine = null;
            }
            ActionImage.gameObject.SetActive(false);
            _countDownCoroutine = StartCoroutine(CountDown(remainTimeSpan.TotalSeconds));
        }

    }

    /// <summary>
    /// Counts down one second per frame wait and never ends by itself; StopCoroutine in Show or
    /// Clean ends it. Only the hour, minute and second parts are printed, so whole days are not
    /// shown: 3725 seconds prints 01:02:05.
    /// </summary>
    IEnumerator CountDown(double totleSecond)
    {
        TimeSpan timespan = TimeSpan.FromSeconds(totleSecond);
        while(true)
        {
            LeftTimeText.text = string.Format("{0}:{1}:{2}", ModifyString(timespan.Hours),  ModifyString(timespan.Minutes) , ModifyString(timespan.Seconds));
            totleSecond--;
            timespan = TimeSpan.FromSeconds(totleSecond);
            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// Pads to two digits: 7 becomes "07", 12 stays "12".
    /// </summary>
    string ModifyString(int number)
    {
        if(number < 10)
        {
            return "0" + number.ToString();
        }
        else
        {
            return number.ToString();
        }
    }

    public void Clean()
    {
        for(int i = 0;i< Container.childCount; i++)
        {
            Destroy(Container.GetChild(i).gameObject);
        }
        if (_countDownCoroutine != null)
        {
            StopCoroutine(_countDownCoroutine);
            _countDownCoroutine = null;
        }
        LeftTimeText.text = string.Empty;
    }
}
