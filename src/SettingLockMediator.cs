/*
 * Hides a setting's lock once the user's highest setting reaches its ID, checking on login and
 * whenever the highest setting changes. A click on the lock only forwards the setting ID to open
 * the unlock dialog.
 */
using strange.extensions.mediation.impl;

public class SettingLockMediator : Mediator
{
    [Inject]
    public SettingLockView view { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }

    [Inject]
    public UserUpdatedHighestSettingSignal UserUpdatedHighestSettingSignal { get; set; }

    [Inject]
    public OpenSettingLockSignal OpenSettingLockSignal { get; set; }

    public override void OnRegister()
	{
        view.OnClick.AddListener(OnClick);
        LoggedInSignal.AddListener(OnLoggedIn);
        UserUpdatedHighestSettingSignal.AddListener(OnUserUpdated);
    }

    public override void OnRemove()
	{
        view.OnClick.RemoveListener(OnClick);
        LoggedInSignal.RemoveListener(OnLoggedIn);
        UserUpdatedHighestSettingSignal.RemoveListener(OnUserUpdated);
    }

    private void OnClick(int settingId)
    {
        OpenSettingLockSignal.Dispatch(settingId);
    }

    private void OnLoggedIn(bool status)
    {
        if (!status)
            return;

        DoCheck();
    }

    private void OnUserUpdated()
    {
        DoCheck();
    }

    /// <summary>
    /// Example: with HighestSetting 2, the lock for setting 3 stays and the lock for setting 2
    /// hides. Nothing here shows the lock again.
    /// </summary>
    private void DoCheck()
    {
        bool showButton = User.profile.HighestSetting < view.SettingId;

        if (!showButton)
        {
            view.Hide();
        }
    }
}
