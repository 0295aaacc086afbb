/*
 * Handles a tap on a floating red packet: it reports the packet's id to BullFight.Instance, stops
 * its tween and returns it to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class BullFightRedPacketButton : MonoBehaviour
{
    public int RecPacketID;

    public void OnButtonClicked()
    {
        BullFight.Instance.OnRunningRedPacketButtonClicked(RecPacketID);
        // Cancelling first keeps the manager's end-of-move callback from despawning it again.
        LeanTween.cancel(gameObject);
        BullFightFactory.Instance.DeSpwan(transform);
        Utility.ReportPlayerBehaviorNew(ReportPlayerBehaviour.BullFightRedPacketButtonClicked, Global.Instance.PlayerInfo);
    }
    
}
