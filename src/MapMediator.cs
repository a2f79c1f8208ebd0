/*
 * Unlocks map areas by hiding lock overlays, based on the user's highest setting, after login and
 * after that setting changes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class MapMediator : Mediator {
    [Inject] public MapView view { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }

    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject] public UserUpdatedHighestSettingSignal UserUpdatedHighestSettingSignal { get; set; }

    public override void OnRegister() {
        LoginSuccessfulSignal.AddListener(UpdateSettings);
        UserUpdatedHighestSettingSignal.AddListener(UpdateSettings);
    }

    public override void OnRemove() {
        LoginSuccessfulSignal.RemoveListener(UpdateSettings);
        UserUpdatedHighestSettingSignal.RemoveListener(UpdateSettings);
    }

    private void UpdateSettings() {
        SetSettingsUnlocked(User.profile.HighestSetting);
    }

    private void SetSettingsUnlocked(int highestSetting) {
        print("highest setting " + highestSetting);
        // Hides the locks for indices 0 to highestSetting - 2. Example: HighestSetting 3 hides
        // locks 0 and 1, and a value of 1 or less hides none. Locks are never re-enabled here.
        for (int i = 0; i < highestSetting - 1; i++) {
            view.LockContainers[i].gameObject.SetActive(false);
        }
    }
}
