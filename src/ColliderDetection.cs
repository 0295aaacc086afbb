using UnityEngine;

/// <summary>
/// Plain geometry tests against the visible table: the screen rectangle is y ScreenYMin..ScreenYMax
/// and x the same times the camera's aspect.
/// </summary>
public static class ColliderDetection
{
    /// <summary>
    /// Whether the circle at (x, y) with this radius overlaps the screen rectangle.
    /// </summary>
    public static bool IsCircleIntersectRectangle(float x, float y, float radius)
    {
        float aspect = Camera.main != null && Camera.main.aspect > 0 ? Camera.main.aspect : ConfigManager.GameConfig.StandAspectRatio;
        float yMin = ConfigManager.GameConfig.ScreenYMin;
        float yMax = ConfigManager.GameConfig.ScreenYMax;
        float xMin = yMin * aspect;
        float xMax = yMax * aspect;
        float nearestX = Mathf.Clamp(x, xMin, xMax);
        float nearestY = Mathf.Clamp(y, yMin, yMax);
        float dx = x - nearestX;
        float dy = y - nearestY;
        return dx * dx + dy * dy <= radius * radius;
    }
}
