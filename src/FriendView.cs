/*
 * Fills one friend row with the friend's avatar, display name and level, and shows one of two
 * challenge buttons based on the current user's energy. Set first writes the cost text and picks
 * the button. It then fills the fields and wires the row and VS button clicks to signals that
 * carry the friend to the mediator. UpdateButtons runs again on later energy changes.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class FriendView : BaseView< FriendView >
{
	public Image Image;
	public Text NameText;
	public Text PointsText;
	public Button VSButton;
	public Button MissingEnergyVSButton;

	public Signal< User > OpenFriendProfile = new Signal< User >();
	public Signal< User > DefyFriendProfile = new Signal< User >();

	public void Set ( User friend )
	{
		SetNeededEnergy ();
		UpdateButtons ();

		Sprite avatar = friend.profile.Avatar.GetSprite();
		// When the avatar value is "facebook", the profile sprite is replaced by the sprite the
		// friend manager holds for the friend's Facebook id.
		if ( friend.profile.Avatar.Get() == "facebook" ) 
		{
			long profileId = friend.GetFacebookId ();
			avatar = UserFriendManager.Instance.GetAvatar (profileId);
		}
		Image.sprite = avatar;
		string name = friend.getDisplayName ();
		NameText.text = name;
		string level = friend.profile.GetLevel ().ToString();
		PointsText.text = level;

		GetComponent<Button> ().onClick.AddListener ( () => OpenFriendProfile.Dispatch ( friend ) );
		VSButton.onClick.AddListener ( () => DefyFriendProfile.Dispatch ( friend ));
	}

	private void SetNeededEnergy()
	{
		int neededEnergy = UserManager.Instance.currentUser.profile.GetSpEnergyMultiplayerFriendConfigCost ();
		if ( UserManager.Instance.currentUser.profile.HasPremium() )
		{
			// Premium players play without energy cost, so EnoughEnergy lets them challenge.
			neededEnergy = 0;
		}
		// Both buttons show the same cost text, so swapping between them does not change the
		// number shown.
		VSButton.transform.Find ( "EnergyAmount" ).GetComponent<Text>().text = neededEnergy.ToString();
		MissingEnergyVSButton.transform.Find ( "EnergyAmount" ).GetComponent<Text>().text = neededEnergy.ToString();
	}

	public void UpdateButtons()
	{
		bool hasEnoughEnergy = EnoughEnergy ();
		VSButton.gameObject.SetActive ( hasEnoughEnergy );
		MissingEnergyVSButton.gameObject.SetActive ( !hasEnoughEnergy );
	}

	/// <summary>
	/// Premium users always pass. For anyone else with a cost of 5, an amount of 5 passes and 4
	/// fails.
	/// </summary>
	private bool EnoughEnergy()
	{
		User user = UserManager.Instance.currentUser;
		int neededAmount = user.profile.GetSpEnergyMultiplayerFriendConfigCost();
		int amount = user.currency.get( ResourceType.SpEnergy );
		return amount >= neededAmount || user.profile.HasPremium();
	}
}
