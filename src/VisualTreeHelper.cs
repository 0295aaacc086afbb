using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Searches of the transform tree by name or component type; inactive objects are searched too.
/// FindChild&lt;T&gt; and FindChildren&lt;T&gt; can also be called on a Transform.
/// </summary>
public static class VisualTreeHelper
{
    /// <summary>
    /// The first descendant named name (depth first), or null.
    /// </summary>
    public static Transform FindChild(Transform parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first T on the transform itself or a descendant (depth first), or null.
    /// </summary>
    public static T FindChild<T>(this Transform parent) where T : Component
    {
        if (parent == null)
        {
            return null;
        }
        T self = parent.GetComponent<T>();
        if (self != null)
        {
            return self;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            T found = FindChild<T>(parent.GetChild(i));
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Every T on the transform itself and its descendants.
    /// </summary>
    public static T[] FindChildren<T>(this Transform parent) where T : Component
    {
        List<T> result = new List<T>();
        Collect(parent, result);
        return result.ToArray();
    }

    private static void Collect<T>(Transform parent, List<T> result) where T : Component
    {
        if (parent == null)
        {
            return;
        }
        result.AddRange(parent.GetComponents<T>());
        for (int i = 0; i < parent.childCount; i++)
        {
            Collect(parent.GetChild(i), result);
        }
    }

    /// <summary>
    /// The nearest ancestor named name, or null.
    /// </summary>
    public static Transform FindParent(Transform child, string name)
    {
        Transform current = child == null ? null : child.parent;
        while (current != null)
        {
            if (current.name == name)
            {
                return current;
            }
            current = current.parent;
        }
        return null;
    }

    /// <summary>
    /// The nearest T on an ancestor, or null.
    /// </summary>
    public static T FindParent<T>(Transform child) where T : Component
    {
        Transform current = child == null ? null : child.parent;
        while (current != null)
        {
            T found = current.GetComponentInParent<T>();
            if (found != null)
            {
                return found;
            }
            current = current.parent;
        }
        return null;
    }
}
