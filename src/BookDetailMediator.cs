/*
 * Shows one picture in the book detail view and lets the player share it. A
 * LibraryShowDetailSignal brings an image key and a world id. If QuestionImages lacks the file, it
 * is downloaded first and then turned into a sprite for the view. Share reads the same two stored
 * fields, so it uses whichever detail was shown last.
 */
using QuadaTix.Framework;
using UnityEngine;
using strange.extensions.mediation.impl;

public class BookDetailMediator : Mediator
{
    private string _large;
    private int _worldId;

    [Inject]
    public IUserService UserService { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public BookDetailView view { get; set; }

    [Inject]
    public LibraryShowDetailSignal LibraryShowDetailSignal { get; set; }

    [Inject]
    public ShareTextAndImageSignal ShareTextAndImageSignal { get; set; }

    public override void OnRegister()
    {
        view.OnClickShare.AddListener(Share);
        LibraryShowDetailSignal.AddListener(OnShowDetail);
    }

    public override void OnRemove()
    {
        view.OnClickShare.RemoveListener(Share);
        LibraryShowDetailSignal.RemoveListener(OnShowDetail);
    }

    private void OnShowDetail(string large, int worldId)
    {
        // Both fields are set before either path starts because the download and sprite callbacks
        // read _large when they run.
        _worldId = worldId;
        _large = large;

        if (IsDownloaded())
        {
            DoShowImage();
        }
        else
        {
            DoDownload();
        }

        // Show runs at once, so a missing image keeps the loading state from DoDownload until the
        // download returns.
        view.Show();
    }

    private bool IsDownloaded()
    {
        return Singleton<QuestionImages>.Instance.FileExists(_large);
    }

    private void DoDownload()
    {
        view.ShowLoading();
        Singleton<QuestionImages>.Instance.DownloadImage(_large, DownloadedCallback);
    }

    /// <summary>
    /// The texture passed in is not used; the sprite is fetched again by key through DoShowImage.
    /// </summary>
    private void DownloadedCallback(Texture texture)
    {
        Debug.Log("Downloading " + _large + " successful");
        UserService.UpdateUser(UpdateType.Profile, true);
        DoShowImage();
    }

    private void DoShowImage()
    {
        Singleton<QuestionImages>.Instance.GetSprite(_large, ShowImageCallback);
    }

    private void ShowImageCallback(Sprite sprite)
    {
        view.ShowImage(sprite);
    }

    public void Share()
    {
        // Casting to World gives the member's name, or the plain number when worldId has no
        // member, and that text ends the lookup key.
        string sharingDescriptionkey = "photo_share_" + (World) _worldId;
        string sharingDescription = TextManager.GetText(sharingDescriptionkey);

        string[] data = new[] {sharingDescription, _large};
        ShareTextAndImageSignal.Dispatch(data);
    }
}
