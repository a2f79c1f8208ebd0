/*
 * Relays the debug panel's lock-all and ad-test presses. When the debug flag is set, it also
 * toggles the god mode layer after a three-second press near the bottom edge.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using QuadaTix.Framework;

public class GodModeMediator : Mediator
{
    [Inject]
    public GodModeView view { get; set; }

    [Inject]
    public DebugLockAllSignal LockAllSignal { get; set; }

    public override void OnRegister()
    {
        view.LockAllSignal.AddListener(OnLockAllSignal);
        view.AdTestSignal.AddListener(TriggerAdTestLayer);
    }

    private void TriggerAdTestLayer()
    {
        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }


    public override void OnRemove()
    {
        view.LockAllSignal.RemoveListener(OnLockAllSignal);
        view.AdTestSignal.RemoveListener(TriggerAdTestLayer);
    }

    private void OnLockAllSignal()
    {
        LockAllSignal.Dispatch();
    }

    private float cheatTimer = 0f;
    void Update()
    {
        if (!InitManager.StaticDebug)
        {

            return;
        }

        if (Input.GetMouseButton(0))
        {
            // Only presses in the bottom tenth count: on a screen 1920 pixels tall, that is y from
            // 0 to 192.
            if (Input.mousePosition.y <= Screen.height * 0.1f)
            {
                cheatTimer += Time.deltaTime;
                if (cheatTimer >= 3f)
                {
                    // Resets here, so holding on toggles again only after another three seconds.
                    cheatTimer = 0f;
                    UIManager.Instance.Switch(Layer.GodMode, UIAction.Toggle);
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Releasing resets the hold; dragging above the strip only pauses it.
            cheatTimer = 0f;
        }
    }
}
