/*
 * Creates the application context on Awake and launches it one frame after Start.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.context.api;
using QuadaTix.Framework;

public class MainBootstrap : ContextView
{
    protected static MainBootstrap _instance;

    public static MainBootstrap Instance {get {return _instance;}}

    void Awake()
    {
        _instance = this;
        // MANUAL_LAUNCH keeps the context from starting until Launch is called below.
        context = new MainContext(this, ContextStartupFlags.MANUAL_LAUNCH);
    }
    // Use this for initialization
    void Start()
    {
        Updater.Instance.ExecuteNextFrame(delegate {
        context.Launch();
        });
    }
}
