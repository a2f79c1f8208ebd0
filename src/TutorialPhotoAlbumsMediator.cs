/*
 * Shows the photo albums tutorial the first time OpenLibrarySignal fires. A flag in DataManagement
 * stops it from showing again. The show and hide listeners on the view do nothing.
 */
using strange.extensions.mediation.impl;

using QuadaTix.Framework;

public class TutorialPhotoAlbumsMediator : Mediator
{
    [Inject]
    public TutorialPhotoAlbumsView view { get; set; }
    
    [Inject]
    public OpenLibrarySignal OpenLibrarySignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);

        OpenLibrarySignal.AddListener(StartTutorial);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);

        OpenLibrarySignal.RemoveListener(StartTutorial);
    }

    private void StartTutorial()
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialPhotoAlbums))
        {
            return;
        }
        // The flag is written before the view is shown, so later library openings return early
        // even if this tutorial is closed at once.
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotoAlbums, "1");

        view.Show();
    }

    private void OnShow()
    {
    }

    private void OnHide()
    {
    }
}
