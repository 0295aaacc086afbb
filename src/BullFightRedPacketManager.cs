/*
 * Queues red-packet buttons and releases them one at a time. Each new packet is spawned and parked
 * far off-screen. Update then moves the oldest queued packet to the start point, tweens it to the
 * end point over 5 seconds and despawns it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BullFightRedPacketManager : MonoBehaviour
{
    public Transform RedPacketStartPosition;
    public Transform RedPacketEndPosition;
    private static readonly Vector3 FarFarAwayPosition = new Vector3(-10000,-10000,0);
    private List<BullFightRedPacketButton> Packets = new List<BullFightRedPacketButton>();
    private float _preSpwanTime = 0;
    
    public void AddNewPacket(int redPacketID)
    {
        Transform redPacketButton = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightRedPacketButton);
        redPacketButton.GetComponent<BullFightRedPacketButton>().RecPacketID = redPacketID;
        redPacketButton.position = FarFarAwayPosition;
        Packets.Add(redPacketButton.GetComponent<BullFightRedPacketButton>());
        
    }
    
    private void Update()
    {
        // At most one packet starts per 0.5 s of real time, unaffected by Time.timeScale. Three
        // packets added together start about 0, 0.5 and 1 s apart.
        if (Time.realtimeSinceStartup - _preSpwanTime < 0.5f)
        {
            return;
        }
        if(Packets.Count == 0)
            return;
        
        BullFightRedPacketButton redPacket = Packets[0];
        Packets.Remove(redPacket);
        redPacket.transform.position = RedPacketStartPosition.position;
        LeanTween.move(redPacket.gameObject, RedPacketEndPosition.position, 5f).onComplete = () =>
        {
            BullFightFactory.Instance.DeSpwan(redPacket.transform);
        };
        _preSpwanTime = Time.realtimeSinceStartup;
    }
}
