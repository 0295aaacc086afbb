using UnityEngine;

/// <summary>
/// Puts the renderers (particles, sprites) and canvas of an object on a sorting layer and order,
/// e.g. above a guide mask.
/// </summary>
public class FxSortLayer : MonoBehaviour
{
    private string _sortLayerName = "Default";
    private int _sortingOrder;

    public string SortLayerName
    {
        set
        {
            _sortLayerName = value;
            Apply();
        }
    }

    public int SortingOrder
    {
        set
        {
            _sortingOrder = value;
            Apply();
        }
    }

    private void Apply()
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingLayerName = _sortLayerName;
            renderer.sortingOrder = _sortingOrder;
        }
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.overrideSorting = true;
            canvas.sortingLayerName = _sortLayerName;
            canvas.sortingOrder = _sortingOrder;
        }
    }
}
