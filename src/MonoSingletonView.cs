using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// A StrangeIoC view that is the scene's one component of type T. It registers in Awake; Instance
/// creates an object with one when none is alive.
/// </summary>
public class MonoSingletonView<T> : View where T : View
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
