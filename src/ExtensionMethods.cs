/*
 * Extension helpers for destroying a GameObject, testing array membership, converting a
 * RectTransform's rect to and from its parent's space, and gathering components across a scene.
 * getLocalRect and setLocalRect are inverses that measure the rect from the parent's lower-left
 * corner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ExtensionMethods
{
    public static void Destroy(this GameObject gameObject)
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public static bool Contains<T>(this T[] array, T find)
    {
        return Array.IndexOf(array, find) >= 0;
    }

    public static Vector2 getPivotPoint(this RectTransform component)
    {
        return Vector2.Scale(component.pivot, component.rect.size);
    }

    /// <summary>
    /// For a centred 200x100 parent and a centred 40x20 child at local (0,0), rect.x -20 plus the
    /// parent's pivot point 100 gives x 80.
    /// </summary>
    public static Rect getLocalRect(this RectTransform rt)
    {
        RectTransform p = rt.parent as RectTransform;
        Rect r = rt.rect;
        if (p == null)
            return r;

        Vector2 ppp = p.getPivotPoint();
        r.x += ppp.x + rt.localPosition.x;
        r.y += ppp.y + rt.localPosition.y;

        return r;
    }

    /// <summary>
    /// Needs a RectTransform parent. sizeDelta is the width beyond the anchor span, so anchors
    /// stretched over a 200-wide parent and a 220-wide rect give sizeDelta.x 20; localPosition also
    /// resets z to 0.
    /// </summary>
    public static void setLocalRect(this RectTransform rt, Rect r)
    {
        RectTransform p = rt.parent as RectTransform;
        Vector2 ppp = p.getPivotPoint();

        rt.sizeDelta = new Vector2(
            r.width - (rt.anchorMax.x - rt.anchorMin.x) * p.rect.width,
            r.height - (rt.anchorMax.y - rt.anchorMin.y) * p.rect.height
            );

        Vector2 pivotPoint = rt.getPivotPoint();

        rt.localPosition = new Vector2(
            -ppp.x + pivotPoint.x + r.x,
            -ppp.y + pivotPoint.y + r.y
            );
    }

    /* Scene.GetRootGameObject extensions */
    public static T[] FindObjectsOfType<T>(this Scene scene) where T : Component
    {
        List<T> all = new List<T>();
        foreach (var root in scene.GetRootGameObjects())
        {
            // GetComponentsInChildren includes the root itself but, called this way, skips
            // inactive objects.
            var components = root.GetComponentsInChildren<T>();
            all.AddRange(components);
        }
        return all.ToArray();
    }
}
