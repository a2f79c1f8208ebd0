/*
 * Holds the image and text references of the start-game layer and assigns the names, avatars and
 * banners that StartGameMediator passes in. The opponent banner can be hidden by deactivating its
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGameView : BaseView<StartGameView> {

	public Image PlayerAvatar;
	public Image OpponentAvatar;
	public Image PlayerBanner;
	public Image OpponentBanner;
	
	public Text PlayerName;
	public Text OpponentName;


	public void SetNames(string myName, string opponentName)
    {
        PlayerName.text = myName;
        OpponentName.text = opponentName;
    }

    public void SetAvatar(Sprite myImage, Sprite opponentImage)
    {
    	PlayerAvatar.sprite = myImage;
    	OpponentAvatar.sprite = opponentImage;
    }

    public void SetBanner(Sprite myBanner, Sprite opponentBanner)
    {
    	PlayerBanner.sprite = myBanner;
    	OpponentBanner.sprite = opponentBanner;
    }

    public void EnableOpponentBanner(bool status)
    {
    	OpponentBanner.gameObject.SetActive(status);
    }
}
