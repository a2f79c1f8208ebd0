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
    /// Consent is stored only when the user presses the accept button.
    /// </summary>
    public override void OnShow()
    {
        UIManager.Instance.Switch(GameEnvironment.Default);
    }
}
