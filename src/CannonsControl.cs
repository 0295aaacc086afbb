/*
 * Keeps the table's four seats as a list indexed by server chair ID, where null means an empty
 * seat, and creates, removes and looks up cannons as server messages arrive.
 * InitCannonAfterEnterTable must run first: it decides whether the local view is flipped, seats
 * everyone already present and sets Me, and the JSON sit-down handler does nothing until Me is
 * set. Seat slots use server chair IDs, while info boards and waiting placeholders are indexed by
 * the client chair ID from SelfSeatCalibration.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJson;
using Newtonsoft.Json;
/// <summary>
/// 炮塔集合
/// </summary>
public class CannonsControl
{
    /// <summary>
    /// 炮塔集合
    /// </summary>
    private List<Cannon> Cannons = new List<Cannon>() { null, null, null, null }; // Value为null代表目标位置没有炮塔
    /// <summary>
    /// 炮塔Prefab
    /// </summary>
    private GameObject _cannonPrefab;
    /// <summary>
    /// 进来时候等待位置
    /// </summary>
    private List<GameObject> _waitingForJoins;

    private List<InfoBoard> _infoBoards;

    /// <summary>
    /// 炮塔管理器
    /// </summary>
    private Transform _cannonContainer;

    public Cannon Me
    {
        get;
        set;
    }

    private S_RoomCache _roomInfo;
    /// <summary>
    /// 炮塔管理器构造函数
    /// </summary>
    /// <param name="cannonPrefab">炮塔Prefab</param>
    /// <param name="waitingForJoins">等待位置</param>
    public CannonsControl(GameObject cannonPrefab, List<GameObject> waitingForJoins, List<InfoBoard> infoBoards, Transform cannonContainer)
    {
        _cannonPrefab = cannonPrefab;
        _waitingForJoins = waitingForJoins;
        _infoBoards = infoBoards;
        _cannonContainer = cannonContainer;
    }
    /// <summary>
    /// 玩家进入房间，初始化房间内的炮塔
    /// </summary>
    /// <param name="roomInfo"></param>
    public void InitCannonAfterEnterTable(S_RoomCache roomInfo)
    {
        _roomInfo = roomInfo;

        // 2,3号位玩家，翻转坐标系
        SelfSeatCalibration.Instance.NeedFlipSeat = roomInfo.chairId == 2 || roomInfo.chairId == 3;

        // Flipping depends only on the local player's seat; for chairs 2 and 3 the fish container
        // is turned half a turn.
        if (SelfSeatCalibration.Instance.NeedFlipSeat)
        {
            Utility.SetRotation(FishFactory.Instance.transform, 180);
        }


        if (roomInfo.table.role != null)
        {
            foreach (S_Role role in roomInfo.table.role)
            {
                onSitDownChair(role);
            }
        }
        // The local seat must be among the roles just seated, or Me is null and the next call
        // throws.
        Me = Cannons[roomInfo.chairId];
        Me.OnClickCannon();
    }

    /// <summary>
    /// 坐下
    /// </summary>
    /// <param name="json">JsonObject</param>
    public void onSitDownChair(JsonObject json)
    {
        // Sit-down messages that arrive before the room is initialized are dropped;
        // InitCannonAfterEnterTable seats everyone present from the room data.
        if (Me != null)
        {
            S_Role role = JsonConvert.DeserializeObject<S_Role>(json["role"].ToString());
            onSitDownChair(role);
        }
    }

    public void onSitDownChair(S_Role role)
    {

        // A seat that already holds a cannon is left alone, so a repeated sit-down for the same
        // chair creates no second cannon.
        if (Cannons[role.chairId] == null)
        {
            GameObject cannonObj = GameObject.Instantiate(_cannonPrefab, ScreenCalibration.CalibratCannonPosition(role.chairId), Quaternion.identity) as GameObject;
            Cannons[role.chairId] = cannonObj.GetComponent<Cannon>();
            cannonObj.GetComponent<Cannon>().InitCannon(role, _infoBoards[SelfSeatCalibration.Instance.GetClientChairID(role.chairId)]);
            _waitingForJoins[SelfSeatCalibration.Instance.GetClientChairID(role.chairId)].gameObject.SetActive(false);
            // Parented with worldPositionStays true, so the position from CalibratCannonPosition
            // is kept under the container.
            cannonObj.transform.SetParent(_cannonContainer, true);
        }
    }
    /// <summary>
    /// 离桌
    /// </summary>
    /// <param name="json">JsonObject</param>
    public void onLeaveUpChair(JsonObject json)
    {
        int chairID = Convert.ToInt32(json["chairId"].ToString());
        var cannon = Cannons[chairID];
        if (cannon != null)
        {
            // The slot keeps the destroyed reference; Unity's overloaded null comparison reports
            // it as null once destruction completes, which lets the seat check in onSitDownChair
            // treat the chair as empty.
            UnityEngine.GameObject.Destroy(cannon.gameObject);
            _waitingForJoins[SelfSeatCalibration.Instance.GetClientChairID(chairID)].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 通过位置ID获取炮塔
    /// </summary>
    /// <param name="chairID">位置ID</param>
    /// <returns></returns>
    public Cannon GetCannonByChairID(int chairID)
    {
        // Chair IDs outside 0 to 3 give null instead of an index error.
        if (Cannons != null && CheckChairIDValide(chairID))
        {
            return Cannons[chairID];
        }
        return null;
    }

    /// <summary>
    /// 根据玩家ID获取炮塔
    /// </summary>
    /// <param name="uid">玩家ID</param>
    /// <returns></returns>
    public Cannon GetCannonByUID(int uid)
    {
        foreach (var c in Cannons)
        {
            if (c != null && c.RoleConfig.uid == uid)
            {
                return c;
            }
        }
        return null;

    }

    /// <summary>
    /// 玩家破产领取奖励
    /// </summary>
    public void onBrokenSafe(JsonObject json)
    {
        // Any seated player's gold rises by the reward; only the local seat also runs
        // BankruptcyReward, which needs Me to be set.
        long reward = Convert.ToInt32(json["reward"].ToString());
        int chairID = Convert.ToInt32(json["chairId"].ToString());
        if (Cannons[chairID] != null)
        {
            Cannons[chairID].Gold += reward;

            if (chairID == Me.ChairID)
            {
                Cannons[chairID].BankruptcyReward(reward);
            }
        }

    }
    /// <summary>
    /// 判断一个椅子编号是否属于Me
    /// </summary>
    /// <param name="chairID">假若椅子编号</param>
    /// <returns>判断结果</returns>
    public bool IsChairBelongToMe(int chairID)
    {
        // False before Me is set, for IDs outside 0 to 3, and for any other seat.
        if (Me != null && CheckChairIDValide(chairID) && Me.ChairID == chairID)
        {
            return true;
        }
        return false;
    }

    public Vector3 GetCannonPosition(int chairID)
    {
        Cannon cannon = GetCannonByChairID(chairID);
        // An empty or invalid seat yields Vector3.zero, which looks the same as a cannon standing
        // at the origin.
        Vector3 position = Vector3.zero;
        if (cannon != null)
        {
            position = cannon.transform.position;
        }
        return position;
    }

    private bool CheckChairIDValide(int chairID)
    {
        if (chairID >= 0 && chairID <= 3)
        {
            return true;
        }
        return false;
    }

    public void onChairChangeCannon(JsonObject json)
    {
        var cannonType = Convert.ToInt32(json["cannonType"].ToString());
        var energyCannon = Convert.ToInt32(json["energyCannon"].ToString());
        var chairId = Convert.ToInt32(json["chairId"].ToString());

        var cannon = GetCannonByChairID(chairId);

        // Unity's bool conversion is false for null or a destroyed cannon, so a change for an
        // empty seat is ignored; the switch animation starts before the new type values are
        // applied.
        if (cannon)
        {
            cannon.DisplaySwitchAnimation();
            cannon.CurrentEnergyCannon = energyCannon;
            cannon.CannonType = cannonType;
        }
    }
}
