/*
 * Presents the search screen: player and opponent names and avatars, the energy cost in every
 * listed text, a loading spinner in place of the opponent, and one action button chosen by status.
 * Button clicks go out as signals to the mediator, and showing or hiding the screen turns
 * CamConfig off or on.
 */
using System.Collections.Generic;
using QuadaTix;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

public class SearchOpponentView : BaseView<SearchOpponentView>
{
    public GameObject StartButton;
    public GameObject WatchAdButton;
    public GameObject MissingResources;
    public GameObject CloseButton;

    public GameObject LoadingButton;
    public GameObject LoadingIcon;

    public Image PlayerAvatar;
    public GameObject OpponentAvatar;
    public Image OpponentAvatarImage;

    public Text PlayerName;
    public Text OpponentName;

    [SerializeField]
    private List<Text> _energyTextList;

    public Signal CloseSignal = new Signal();
    public Signal StartSignal = new Signal();
    public Signal WatchAd = new Signal();

    /// <summary>
    /// Starts at None, the enum default, so a first SetButtons(None) leaves the buttons untouched.
    /// </summary>
    private SearchOpponentButtonStatus _curButtonStatus;

    public enum SearchOpponentButtonStatus
    {
        None,
        Loading,
        Start,
        FreeGame,
        Missing
    }

    public void ClickStart()
    {
        StartSignal.Dispatch();
    }

    public void ClickWatchAd()
    {
        WatchAd.Dispatch();
    }

    public void ClickClose()
    {
        CloseSignal.Dispatch();
    }

    public void SetPlayer(string name, Sprite sprite)
    {
        PlayerName.text = name;
        PlayerAvatar.sprite = sprite;
    }

    public void SetOpponent(string name, Sprite sprite)
    {
        OpponentName.text = name;
        OpponentAvatarImage.sprite = sprite;
    }

    public void SetNeededSpEnergy(int neededSpEnergy)
    {
        // Writes the same number to every text in the serialized list; an empty list changes
        // nothing.
        for(int i = 0; i < _energyTextList.Count; i++)
        {
            Text text = _energyTextList[i];
            text.text = neededSpEnergy.ToString();
        }
    }

    public void SetButtons(SearchOpponentButtonStatus status)
    {
        // Repeating the current status returns early. Otherwise the single object that matches
        // Start, FreeGame, Missing or Loading is shown, and None switches off all four.
        if(_curButtonStatus == status)
        {
            return;
        }

        _curButtonStatus = status;

        StartButton.SetActive(status == SearchOpponentButtonStatus.Start);
        WatchAdButton.SetActive(status == SearchOpponentButtonStatus.FreeGame);
        MissingResources.SetActive(status == SearchOpponentButtonStatus.Missing);
        LoadingButton.SetActive(status == SearchOpponentButtonStatus.Loading);
    }

    public void ShowLoading()
    {
        SetLoading(true);
    }

    public void HideLoading()
    {
        SetLoading(false);
    }

    private void SetLoading(bool visibility)
    {
        // The loading icon and the opponent's avatar and name are toggled as opposites, so only
        // one of them is visible.
        OpponentAvatar.gameObject.SetActive(!visibility);
        OpponentName.gameObject.SetActive(!visibility);
        LoadingIcon.SetActive(visibility);
    }

    public override void OnShow()
    {
        // CamConfig is disabled while this screen is shown, and OnHide enables it again.
        CamConfig.SetEnable(false);
    }

    public override void OnHide()
    {
        CamConfig.SetEnable(true);
    }
}
