/*
 * Switches to the default scene environment whenever the start-game layer opens or
 * ShowEnvDefaultSignal fires; both signals share one Show handler.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class EnvDefaultMediator : Mediator
{
    [Inject]
    public EnvDefaultView view { get; set; }

    [Inject]
    public OpenStartGameLayerSignal OpenStartGameLayerSignal { get; set; }
    [Inject]
    public ShowEnvDefaultSignal ShowEnvDefaultSignal { get; set; }

    public override void OnRegister()
    {
        OpenStartGameLayerSignal.AddListener(Show);
        ShowEnvDefaultSignal.AddListener(Show);
    }

    public override void OnRemove()
    {
        OpenStartGameLayerSignal.RemoveListener(Show);
        ShowEnvDefaultSignal.RemoveListener(Show);
    }

    private void Show()
    {
        view.Show();
    }
}
