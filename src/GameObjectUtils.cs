/*
 * Turns the Renderer on MonoBehaviours' game objects on or off and destroys objects or all
 * children of a transform. Null lists, null objects and objects without a Renderer are skipped
 * silently.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GameObjectUtils
{
    public static void setRendererActive<T>(bool active, List<T> objs) where T : MonoBehaviour
    {
        if (objs == null) return;
        foreach (T obj in objs) setRendererActive(active, obj);
    }

    public static void setRendererActive(bool active, MonoBehaviour obj)
    {
        if (obj == null) return;
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer == null) return;
        renderer.enabled = active;
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform transform)
    {
        // Unity's Destroy takes effect after the current frame, so the children stay in place and
        // GetChild(i) stays valid across the whole count taken here.
        int nbChildren = transform.childCount;
        for (int i = 0; i < nbChildren; ++i)
        {
            UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
        }
    }
}
