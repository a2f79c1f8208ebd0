/*
 * Moves the world-map camera to a clicked setting, but only if the user has reached that setting.
 * The back button's click is fired first, then the camera is placed.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class SettingColliderMediator : Mediator
{
    [Inject]
    public SettingColliderView view { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

	public override void OnRegister()
	{
	    view.OnClick.AddListener(OnClick);
	}

	public override void OnRemove()
	{
	    view.OnClick.RemoveListener(OnClick);
	}

    private void OnClick(int settingId)
    {
        if (User.profile.HighestSetting < settingId)
            return;
        
        view.BackButton.onClick.Invoke();
        // Setting IDs start at 1 and camera positions at 0, so setting 2 moves to position 1.
        CamConfig.GetActive().GetComponent<AnimationCam>().
                    SetCustomPosition(settingId-1, 0.0f);
    }
}
