/*
 * Shows the debug view one frame after start, and only when the static debug flag is set.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

using QuadaTix.Framework;

public class DebugMediator : Mediator
{
    [Inject]
    public DebugView view { get; set; }

    void Start()
    {
        if (InitManager.StaticDebug)
        {
            Updater.Instance.ExecuteNextFrame(() => {
                view.Show();
            });
        }
    }
}
