/*
 * Copies SortLayer and Order onto this object's Renderer once, in Awake; an object with no
 * Renderer is left untouched.
 */
using UnityEngine;

/// <summary>
/// 渲染排序层配置
/// </summary>
public class CoralSortLayer : MonoBehaviour
{
    public string SortLayer;

    public int Order;

    /// <summary>
    /// unity的生命周期初始化
    /// </summary>
    private void Awake()
    {
        Renderer render = GetComponent<Renderer>();
        if (render != null)
        {
            render.sortingLayerName = SortLayer;
            render.sortingOrder = Order;
        }
    }
}
