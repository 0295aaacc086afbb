using UnityEngine;

/// <summary>
/// Lets clicks pass through a backdrop (Isignore true) or blocks them (false).
/// </summary>
public class GUIRayIgnore : MonoBehaviour
{
    public bool Isignore { get; set; }

    /// <summary>
    /// A ray hits this graphic only while it is not ignored.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return !Isignore;
    }
}
