/*
 * Mediator for one ranking row; it injects the view but registers nothing.
 */
using strange.extensions.mediation.impl;

public class PlayerRankingMediator : Mediator
{
    [Inject]
    public PlayerRankingView view { get; set; }

    public override void OnRegister() {

    }

    public override void OnRemove() {

    }
}
