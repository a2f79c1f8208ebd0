/*
 * Switches a detail panel between a loading indicator and a picture with its share button, and
 * forwards share clicks as a signal.
 */
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;

public class BookDetailView : BaseView<BookDetailView>
{
    public Image Image;
    public GameObject Picture;
    public GameObject Downloading;
    public GameObject ShareButton;
    public Signal OnClickShare = new Signal();

    public void ShowImage(Sprite sprite)
    {
        EnableLoadingorPicture(true);
        // The previous sprite's texture is destroyed only when that sprite is not packed; this
        // happens before the new sprite replaces it.
        if (Image.sprite != null)
        {
            if (!Image.sprite.packed && Image.sprite.texture != null)
            {
                Destroy(Image.sprite.texture);
            }
        }

        Image.sprite = sprite;
    }

    public void ShowLoading()
    {
        EnableLoadingorPicture(false);
    }

    private void EnableLoadingorPicture(bool showPicture)
    {
        Picture.SetActive(showPicture);
        Downloading.SetActive(!showPicture);
        // The share button follows the picture, so it is hidden whenever loading is shown.
        ShareButton.SetActive(showPicture);
    }

    public void ClickShare()
    {
        OnClickShare.Dispatch();
    }
}
