using UnityEngine;

/// <summary>
/// The seat flip of the fishing table. Server chairs 0 and 1 sit in the bottom row (0 left, then
/// clockwise: 1 bottom right, 2 top right, 3 top left). A player in the top row sees the table
/// turned by 180 degrees, so that his own cannon is at the bottom: positions and angles are then
/// mirrored through the centre and chair n shows at chair (n + 2) % 4.
/// </summary>
public class SelfSeatCalibration : MonoBehaviour
{
    public static SelfSeatCalibration Instance;

    /// <summary>
    /// Layout names of the seats as Gift2PlayerControl compares them.
    /// </summary>
    public static class CannonLayout
    {
        public const CannonLayoutEnum BottomLeft = CannonLayoutEnum.Down;
    }

    public bool NeedFlipSeat { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public int GetClientChairID(int serverChairID)
    {
        return NeedFlipSeat ? (serverChairID + 2) % 4 : serverChairID;
    }

    public CannonLayoutEnum GetCannonLayoutByID(int serverChairID)
    {
        return GetClientChairID(serverChairID) < 2 ? CannonLayoutEnum.Down : CannonLayoutEnum.Up;
    }

    public Vector3 CalibratePosition2World(Vector3 position)
    {
        return NeedFlipSeat ? new Vector3(-position.x, -position.y, position.z) : position;
    }

    public Vector2 CalibratePosition2World(Vector2 position)
    {
        return NeedFlipSeat ? new Vector2(-position.x, -position.y) : position;
    }

    public Vector3 CalibratePosition2Local(Vector3 position)
    {
        return NeedFlipSeat ? new Vector3(-position.x, -position.y, position.z) : position;
    }

    /// <summary>
    /// Turns an angle (degrees) by 180 on a flipped seat; applying it twice gives the angle back.
    /// </summary>
    public float CalibrateAngle(int chairID, float angle)
    {
        if (!NeedFlipSeat)
        {
            return angle;
        }
        angle += 180f;
        if (angle >= 360f)
        {
            angle -= 360f;
        }
        return angle;
    }
}
