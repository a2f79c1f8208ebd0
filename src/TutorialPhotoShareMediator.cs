/*
 * Shows the photo share tutorial the first time LibraryShowDetailSignal fires, then records a flag
 * in DataManagement so that later detail views skip it.
 */
using strange.extensions.mediation.impl;

using QuadaTix.Framework;

public class TutorialPhotoShareMediator : Mediator
{
    [Inject]
    public TutorialPhotoShareView view { get; set; }
    
    [Inject]
    public LibraryShowDetailSignal LibraryShowDetailSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);        
        LibraryShowDetailSignal.AddListener(StartTutorial);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);     
        LibraryShowDetailSignal.RemoveListener(StartTutorial);
    }

    /// <summary>
    /// The file name and world id sent with the signal are not used; only the stored flag decides
    /// whether the tutorial appears.
    /// </summary>
    private void StartTutorial(string filename, int worldId)
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialPhotoShare))
        {
            return;
        }
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotoShare, "1");

        view.Show();
    }

    private void OnShow()
    {
    }

    private void OnHide()
    {
    }
}
