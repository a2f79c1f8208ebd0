/*
 * Shows the photos tutorial the first time LibraryOpenBookSignal fires. It sets a DataManagement
 * flag first, so opening another book never shows it again.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialPhotosMediator : Mediator
{
    [Inject]
    public TutorialPhotosView view { get; set; }
    
    [Inject]
    public LibraryOpenBookSignal LibraryOpenBookSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);

        LibraryOpenBookSignal.AddListener(StartTutorial);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);

        LibraryOpenBookSignal.RemoveListener(StartTutorial);
    }

    /// <summary>
    /// The world id is ignored; every book opening goes through the same once-only check.
    /// </summary>
    private void StartTutorial(int worldid)
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialPhotos))
        {
            return;
        }
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotos, "1");

        view.Show();
    }

    private void OnShow()
    {
    }

    private void OnHide()
    {
    }
}
