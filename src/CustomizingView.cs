/*
 * Builds the avatar and banner pickers. UpdateContainers destroys both containers' children and
 * refills them. Each item is a prefab instance named after its sprite, showing the sprite, a click
 * handler and its locked state, and a counter of unlocked items. Clicks mark the item selected and
 * send its name through SetAvatar or SetBanner to the mediator. Item names must equal sprite names
 * because SetSelected and the storage look items up by name.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;

public class CustomizingView : BaseView<CustomizingView>
{
    public GameObject CustomizeItemPrefab;
    public GameObject CustomizeBannerPrefab;
    public Transform AvatarContainer;
    public Text AvatarCounter;
    public Transform BannerContainer;
    public Text BannerCounter;
    public Button BackButton;

    [HideInInspector]
    public PlayerProfileView PlayerProfileView;

    public Signal<string> SetAvatar = new Signal<string>();
    public Signal<string> SetBanner = new Signal<string>();
    public Signal Back = new Signal();
    public Signal OnShowSignal = new Signal();
    public Signal OnHideSignal = new Signal();

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
    }

    public override void OnHide()
    {
        OnHideSignal.Dispatch();
    }

    [Inject]
    public ICurrentUserModel User { get; set; }

    protected override void Awake()
    {
        base.Awake();

        PlayerProfileView = GetComponentInChildren<PlayerProfileView>();
        // The Back signal fires on every button click, and the mediator saves on it.
        BackButton.onClick.AddListener(Back.Dispatch);
    }

    public void UpdateContainers(UserProfile userProfile)
    {
        DestroyChildren(AvatarContainer);
        DestroyChildren(BannerContainer);

        FillContainer(AvatarContainer, userProfile.Avatar.Get(), userProfile.Avatar);
        FillContainer(BannerContainer, userProfile.Banner.Get(), userProfile.Banner);
    }

    private void FillContainer(Transform container, string currentSelected, JsonStorage storage)
    {
        // The avatar list starts with the Facebook picture when a Facebook id is set and a picture
        // is available, followed by the configured avatars; the banner list holds only the
        // configured banners.
        List<Sprite> _sprites = new List<Sprite>();

        if (container == AvatarContainer)
        {
            if (User.FacebookID != 0)
            {
                Sprite fbPic = UserFriendManager.Instance.GetAvatar(User.FacebookID);
                if (fbPic != null)
                {
                    _sprites.Add(fbPic);
                }
            }

            _sprites.AddRange(MonoSingleton<Config>.Instance.ProfileAvatars.ToList());
        }
        else
        {
            _sprites = MonoSingleton<Config>.Instance.ProfileBanners.ToList();
        }

        int unlocked = 0;

        for (int i = 0; i < _sprites.Count; i++)
        {
            // The variable is declared inside the loop, so each click handler captures its own
            // sprite.
            var sprite = _sprites[i];
            GameObject instantiate;
            if (container == AvatarContainer)
            {
                instantiate = Instantiate(CustomizeItemPrefab);
            }
            else
            {
                instantiate = Instantiate(CustomizeBannerPrefab);
            }
            instantiate.transform.SetParent(container, false);
            instantiate.transform.localScale = Vector3.one;
            // The name is set to the sprite name so that SetSelected can later match the child by
            // name.
            instantiate.name = sprite.name;
            instantiate.transform.Find("ImageMask/Image").GetComponent<Image>().sprite = sprite;
            var clicked = new UnityEngine.Events.UnityAction(() => { PressAvatarButton(sprite.name, container); });
            instantiate.transform.GetComponent<Button>().onClick.AddListener(clicked);

            SetLocked(instantiate.transform, sprite.name, storage);

            // Everything that is not Locked counts as unlocked. For example, three avatars with
            // one locked give the counter text "2/3".
            if (storage.HasUnlocked(sprite.name) != UnlockedStatus.Locked)
            {
                unlocked++;
            }
        }

        SetCounter(unlocked, _sprites.Count, container);
        SetSelected(container, currentSelected);
    }

    private void SetCounter(int unlocked, int max, Transform container)
    {
        string counter = unlocked + "/" + max;
        if (container == AvatarContainer)
        {
            AvatarCounter.text = counter;
        }
        else
        {
            BannerCounter.text = counter;
        }
    }

    private void SetSelected(Transform container, string name)
    {
        int count = container.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = container.GetChild(i);
            bool selected = child.name == name;
            child.Find("Active").gameObject.SetActive(selected);
            if (selected)
            {
                SetLocked(child, UnlockedStatus.UnlockedSelected);
            }
        }
    }

    private void SetLocked(Transform obj, string name, JsonStorage storage)
    {
        SetLocked(obj, storage.HasUnlocked(name));
    }

    /// <summary>
    /// Each unlocked item other than the selected one is moved to the front as it is created, so
    /// unlocked items end up before locked ones in reverse list order. For example, the list [L1,
    /// U1, U2] yields the order U2, U1, L1.
    /// </summary>
    public void SetLocked(Transform obj, UnlockedStatus unlockedStatus)
    {
        switch (unlockedStatus)
        {
            case UnlockedStatus.Locked:
                obj.Find("Locked").gameObject.SetActive(true);
                obj.GetComponent<Button>().interactable = false;
                break;
            case UnlockedStatus.UnlockedNewReward:
                obj.Find("New").gameObject.SetActive(true);
                obj.SetAsFirstSibling();
                break;
            case UnlockedStatus.UnlockedRewarded:
                obj.Find("New").gameObject.SetActive(false);
                obj.SetAsFirstSibling();
                break;
            // The selected case hides the "New" marker without reordering, so clicking an item
            // clears its marker in place.
            case UnlockedStatus.UnlockedSelected:
                obj.Find("New").gameObject.SetActive(false);
                break;
        }
    }

    private void PressAvatarButton(string name, Transform container)
    {
        // The selection is drawn before the signal fires, so the highlight updates even though the
        // profile is saved only when Back is pressed.
        SetSelected(container, name);

        if (container == AvatarContainer)
        {
            SetAvatar.Dispatch(name);
        }
        else
        {
            SetBanner.Dispatch(name);
        }
    }
}
