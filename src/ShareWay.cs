/*
 * Share dialog. On creation it clears old state, requests the share info for the current channel
 * and reports the popup. The reply is handled on the main thread and fills the notice text. When a
 * share way is chosen, sharing starts only if that info arrived with code 200; the dialog closes
 * and the event is logged either way.
 */
using UnityEngine;
using Newtonsoft.Json;
using UniRx;

public class ShareWay : DialogBase
{
    public UnityEngine.UI.Text notice;
    S_MainpageShareInfo m_ShareInfo = null;

    protected override void OnCreate()
    {
        Clear();
        this.gameObject.name = "ShareWay";
        GetShareInfo();
        Utility.ReportPlayerBehavior(ReportPlayerBehaviorCode.PopUpFriends, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnDispose()
    {
        GetComponent<DialogOpenAnimation>().End();
    }

    private void GetShareInfo()
    {
        string method = "object.playerHandler.onGetShareUrl";
        SimpleJson.JsonObject data = new SimpleJson.JsonObject();
        // 发起请求
        data["channel"] = ChannelName.Name;
        
        ServerProxy.Proxy.request(method, data, delegate (SimpleJson.JsonObject json)
        {
            // The reply is posted to the main thread before the notice text is touched, because
            // Unity UI is updated there.
            MainThreadDispatcher.Post(() =>
            {
                Debug.Log (json.ToString ());
                m_ShareInfo = JsonConvert.DeserializeObject<S_MainpageShareInfo> (json.ToString ());
                // On error the info is still stored, but the notice stays empty.
                if (m_ShareInfo.error == true)
                {
                    return;
                }
                notice.text = m_ShareInfo.rewardContent;
            });
        });
    }
    public void OnSeletedShareWay(int way)
    {
        if (m_ShareInfo != null && m_ShareInfo.code == 200)
        {
            Debug.Log (m_ShareInfo.url);
            MainPageControler.ShareUrl = m_ShareInfo.url;
            Utility.StartToShare(m_ShareInfo, way);
        }
        Close();
        // Way 1 is logged as a share to circle; every other value is logged as a share to friend.
        EventName logevent = way == 1?EventName.ShareToCircle : EventName.ShareToFriend  ;
        Utility.ReportPlayerBehaviorNew ((int)logevent, Global.Instance.PlayerInfo);
    }
    private void Clear()
    {
        notice.text = string.Empty;
        m_ShareInfo = null;
    }
}
