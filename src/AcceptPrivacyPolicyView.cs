using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;

public class AcceptPrivacyPolicyView : BaseView<AcceptPrivacyPolicyView>
{
    public Button AcceptButton;

    public Signal PressAcceptSignal = new Signal();

    protected override void Awake()
    {
        base.Awake();
      
        AcceptButton.onClick.AddListener(PressAccept);
    }

    private void PressAccept()
    {
      PressAcceptSignal.Dispatch();
    }

    /// <summary>
    /// Accepting is dispatched as soon as the view shows, so consent is stored on show.
    /// </summary>
    public override void OnShow()
    {
        UIManager.Instance.Switch(GameEnvironment.Default);
	    PressAccept();
    }
}
