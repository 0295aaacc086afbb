/*
 * Flies a lamp from a start point to a spot given by the server. When the two-second total is up,
 * it leaves a fog effect there, plays a sound and destroys itself.
 */
using UnityEngine;

public class Lamp : MonoBehaviour
{
    public GameObject FogPrefab;

    private const float ThrowSpeed = 500f;//飞行的线速度

    private const float TotleTime = 2f;

    /// <summary>
    /// 神灯移动到固定位置点的动画效果
    /// </summary>
    /// <param name="from">起始位置</param>
    /// <param name="to">终点位置</param>
    public void Move(Vector3 from, Vector2 to)
    {
        // The server point is first mapped to client space and then into world space for the local
        // seat.
        Vector3 clientTo = (Vector3)ScreenCalibration.CalibratPosServer2Client(to);
        clientTo = SelfSeatCalibration.Instance.CalibratePosition2World(clientTo);

        float distance = Vector3.Distance(from, clientTo);
        float time = distance / ThrowSpeed;
        // The stay time fills the rest of the two-second total: 400 units take 0.8 s at 500
        // units/s, leaving a 1.2 s wait.
        float stayTime = TotleTime - time;
        LeanTween.move(gameObject, clientTo, time).setFrom(from).onComplete = delegate ()
        {
            LeanTween.delayedCall(gameObject, stayTime, delegate ()
            {
                Instantiate<GameObject>(FogPrefab, clientTo, Quaternion.identity);
                Destroy(this.gameObject);
                SoundControler.Instance.PlaySound(SoundTypeEnum.Lamp);
            });
        };
    }
}
