using UnityEngine;

/// <summary>
/// Converts between the server's table coordinates (a 16:9 field, x -640..640, y -360..360, angle
/// 0 pointing up) and this screen, whose height is the same and whose width follows the camera's
/// aspect: x is stretched by aspect / StandAspectRatio, as the fish tracks are. Cannon positions
/// follow the on-screen seat (SelfSeatCalibration).
/// </summary>
public static class ScreenCalibration
{
    private static float XScale
    {
        get
        {
            Camera camera = Camera.main;
            if (camera == null || camera.aspect <= 0)
            {
                return 1f;
            }
            return camera.aspect / ConfigManager.GameConfig.StandAspectRatio;
        }
    }

    public static Vector3 CalibratPosServer2Client(Vector3 position)
    {
        return new Vector3(position.x * XScale, position.y, position.z);
    }

    public static Vector3 CalibratPosServer2Client(Vector2 position)
    {
        return new Vector3(position.x * XScale, position.y, 0);
    }

    public static Vector2 CalibratPosClient2Server(Vector3 position)
    {
        return new Vector2(position.x / XScale, position.y);
    }

    /// <summary>
    /// A direction angle (degrees, 0 up) of the server's field as seen on this screen.
    /// </summary>
    public static float CalibratAngleServer2Client(float angle, int chairID)
    {
        float radian = angle * Mathf.Deg2Rad;
        return (float)System.Math.Atan2(Mathf.Sin(radian) * XScale, Mathf.Cos(radian)) * Mathf.Rad2Deg;
    }

    public static float CalibratAngleClent2Server(float angle, int chairID)
    {
        float radian = angle * Mathf.Deg2Rad;
        return (float)System.Math.Atan2(Mathf.Sin(radian) / XScale, Mathf.Cos(radian)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The on-screen speed of a bullet flying at this screen angle, so that it covers the server's
    /// field at GameConfig.BulletSpeed.
    /// </summary>
    public static float CalibratBulletSpeed(float angle, int chairID)
    {
        float radian = CalibratAngleClent2Server(angle, chairID) * Mathf.Deg2Rad;
        float x = Mathf.Sin(radian) * XScale;
        float y = Mathf.Cos(radian);
        return ConfigManager.GameConfig.BulletSpeed * Mathf.Sqrt(x * x + y * y);
    }

    public static Vector3 CalibratCannonPosition(int chairID)
    {
        int seat = SelfSeatCalibration.Instance != null ? SelfSeatCalibration.Instance.GetClientChairID(chairID) : chairID;
        Vector2 position = ConfigManager.GameConfig.CannonPositions[seat];
        return new Vector3(position.x * XScale, position.y, 0);
    }

    /// <summary>
    /// The bottom tool bar shrinks on screens narrower than 16:9.
    /// </summary>
    public static Vector3 CalibratToolBarScale()
    {
        float scale = Mathf.Min(1f, XScale);
        return new Vector3(scale, scale, 1f);
    }
}
