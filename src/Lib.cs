/*
 * Static helpers for setting layers, parsing strings, and cloning or clearing child objects.
 */
using System;
using UnityEngine;

public class Lib : MonoBehaviour
{
    public static void SetLayer(GameObject obj, int layer, bool includeChildren = true)
    {
        obj.layer = layer;
        if (includeChildren)
        {
            // GetComponentsInChildren(true) also returns obj itself and any inactive descendants.
            foreach (Transform trans in obj.transform.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = layer;
            }
        }
    }

    /// <summary>
    /// Any conversion failure, such as "abc" or an overflowing number, returns 0, and so does a
    /// null string.
    /// </summary>
    public static int ConvertToInt(string value)
    {
        try
        {
            return Convert.ToInt32(value);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// The clone is reset to zero position, no rotation and unit scale under its parent. A
    /// RectTransform also has its anchored position cleared.
    /// </summary>
    public static GameObject AddObject(GameObject obj, Transform parent)
    {
        GameObject go = Instantiate(obj);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        RectTransform rect = go.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchoredPosition3D = Vector3.zero;
        }
        return go;
    }

    public static T AddObject<T>(T obj, Transform parent) where T : Component
    {
        if (obj == null)
        {
            GameObject local = new GameObject();
            local.AddComponent<T>();
            obj = local.GetComponent<T>();
        }
        // Passing false leaves the clone's active state the same as the source's.
        return AddObject<T>(obj.gameObject, parent, false);
    }

    /// <summary>
    /// When obj is null, a fresh GameObject with T added is used as the source for the clone.
    /// </summary>
    public static T AddObject<T>(T obj, Transform parent, bool active) where T : Component
    {
        if (obj == null)
        {
            GameObject local = new GameObject();
            local.AddComponent<T>();
            obj = local.GetComponent<T>();
        }
        return AddObject<T>(obj.gameObject, parent, active);
    }

    public static T AddObject<T>(GameObject obj, Transform parent, bool active) where T : Component
    {
        GameObject go = Instantiate(obj);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        // active can only switch the clone on. It never turns it off.
        if (active)
        {
            go.gameObject.SetActive(true);
        }
        return go.GetComponent<T>();
    }

    public static void RemoveObjects(Transform root)
    {
        foreach (Transform trans in root)
        {
            // Destroy happens at the end of the frame, so each child is deactivated first and
            // disappears at once.
            trans.gameObject.SetActive(false);

            Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// Split keeps empty entries, so "a,,b" with "," gives three items, and null or "" gives one
    /// empty item.
    /// </summary>
    public static string[] ParseStr(string data, string split)
    {
        if (data == null)
        {
            data = "";
        }
        return data.Split(new string[] { split }, StringSplitOptions.None);
    }
}
