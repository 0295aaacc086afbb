/*
 * Turns a server table-gift message into an on-screen gift flight between two cannons. It also
 * sets both players' gold to the totals the server sends. The JSON becomes an S_TableGift, and
 * both chairs are resolved through CannonsControl. The prefab chosen by giftId then flies from
 * giver to receiver, bent by the offset from GetBindVector.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

public class Gift2PlayerControl
{
    private CannonsControl _cannonControl;
    private Transform DialogParent;
    private List<GameObject> GiftPrefabs;

    public Gift2PlayerControl(CannonsControl cannonControl, Transform dialogParent, List<GameObject> giftPrefabs)
    {
        _cannonControl = cannonControl;
        DialogParent = dialogParent;
        GiftPrefabs = giftPrefabs;
    }

    public void onGiftToPlayer(JsonObject json)
    {
        S_TableGift gift = JsonConvert.DeserializeObject<S_TableGift>(json.ToString());
        if (gift != null)
        {
            Cannon from = _cannonControl.GetCannonByChairID(gift.chairId);
            Cannon target = _cannonControl.GetCannonByChairID(gift.toChairId);
            if (gift != null && from != null && target != null)
            {
                // giftId is one-based: giftId 1 picks GiftPrefabs[0].
                GameObject newGift = GameObject.Instantiate(GiftPrefabs[gift.giftId - 1]) as GameObject;
                newGift.transform.SetParent(DialogParent, false);
                // The coroutine runs on GameControler.Instance because this class is not a
                // MonoBehaviour. The gold values are replaced with the server totals, not adjusted
                // by a difference.
                GameControler.Instance.StartCoroutine(newGift.GetComponent<Gift>().MoveToPosition(from.transform.position, target.transform.position, GetBindVector(gift.chairId, gift.toChairId), 0.5f));
                from.Gold = gift.giverMoney;
                target.Gold = gift.targetMoney;
            }
        }
    }

    /// <summary>
    /// The bend offset depends on the chair pair. Pairs summing to 1 (chairs 0 and 1) or 5 (chairs
    /// 2 and 3) are vertical: 250 down when the giver sits bottom-left, else 250 up. Pair 0/3 bends
    /// 150 right and pair 1/2 bends 150 left. Any other pair, such as 0 and 2, gets Vector3.zero.
    /// </summary>
    private Vector3 GetBindVector(int fromChairID, int targetChairID)
    {
        Vector3 result = Vector3.zero;
        //竖排
        if (fromChairID + targetChairID == 1 || fromChairID + targetChairID == 5)
        {
            if (SelfSeatCalibration.Instance.GetCannonLayoutByID(fromChairID) == SelfSeatCalibration.CannonLayout.BottomLeft)
            {
                result = Vector3.down * 250;
            }
            else
            {
                result = Vector3.up * 250;
            }
        }
        //左右
        else if (fromChairID == 0 && targetChairID == 3 || fromChairID == 3 && targetChairID == 0)
        {
            result = Vector3.right * 150;
        }
        else if (fromChairID == 1 && targetChairID == 2 || fromChairID == 2 && targetChairID == 1)
        {
            result = Vector3.left * 150;
        }
        return result;
    }
}
