/*
 * Keeps the resource bar in step with the current user. The bar is shown or hidden on login,
 * logout and game layer changes, and its items are rebuilt when resources, purchases or the world
 * map change. The types to show are copied from Config.MainMenuResources. UpdateResources reads
 * each amount from the profile or from currency and spawns one view item per type. Energy signals
 * update the SpEnergy item in place without a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class ResourceBarMediator : Mediator
{
    private List<ResourceType> _resourcesToShow;
    /// <summary>
    /// Types that play the fade-in. ResourceBarAnimateResource sets this list, and it is emptied
    /// after each UpdateResources, so it affects one rebuild only.
    /// </summary>
    private List<ResourceType> _storedAnimatedResourceTypes;

    [Inject]
    public ICurrentUserModel User { get; set; }
    [Inject]
    public IUserService UserService { get; set; }
    [Inject]
    public ResourceBarView view { get; set; }
    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }
    [Inject]
    public LoggedOutSignal LoggedOutSignal { get; set; }
    [Inject]
    public UserUpdatedResourcesSignal UserUpdatedResources { get; set; }
    [Inject]
    public ShopPurchaseSuccessful ShopPurchaseSuccessful { get; set; }
    [Inject]
    public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal { get; set; }
    [Inject]
    public OpenGameLayerSignal OpenGameLayerSignal { get; set; }
    [Inject]
    public CloseGameLayerSignal CloseGameLayerSignal { get; set; }
    [Inject]
    public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }
    [Inject]
    public UserUpdatedEnergyProgressSignal UserUpdatedEnergyProgressSignal { get; set; }
    [Inject]
    public ResourceBarAnimateResourceSignal ResourceBarAnimateResourceSignal { get; set; }
    [Inject]
    public ShowResourceBarLayerSignal ShowResourceBarLayerSignal { get; set; }

    /// <summary>
    /// Both lists are created here; ResetResources and UpdateResources need Start to have run
    /// first.
    /// </summary>
    private void Start()
    {
        _resourcesToShow = new List<ResourceType>();
        _storedAnimatedResourceTypes = new List<ResourceType>();
        ResetResources();
    }

    public override void OnRegister()
    {
        LoggedInSignal.AddListener(OnLoggedIn);
        LoggedOutSignal.AddListener(OnLoggedOut);
        UserUpdatedResources.AddListener(CheckUpdateResources);
        ShopPurchaseSuccessful.AddListener(CheckUpdateResources);
        UserUpdatedEnergyAmountSignal.AddListener(UpdatedEnergyAmount);
        OpenGameLayerSignal.AddListener(OnStartSP);
        CloseGameLayerSignal.AddListener(OnEndSP);
        CloseSingleplayerGameSignal.AddListener(OnWorldMap);
        UserUpdatedEnergyProgressSignal.AddListener(OnUpdateEnergyProgress);
        ResourceBarAnimateResourceSignal.AddListener(ResourceBarAnimateResource);
        ShowResourceBarLayerSignal.AddListener(OnShow);
    }

    public override void OnRemove()
    {
        LoggedInSignal.RemoveListener(OnLoggedIn);
        LoggedOutSignal.RemoveListener(OnLoggedOut);
        UserUpdatedResources.RemoveListener(CheckUpdateResources);
        ShopPurchaseSuccessful.RemoveListener(CheckUpdateResources);
        UserUpdatedEnergyAmountSignal.RemoveListener(UpdatedEnergyAmount);
        OpenGameLayerSignal.RemoveListener(OnStartSP);
        CloseGameLayerSignal.RemoveListener(OnEndSP);
        CloseSingleplayerGameSignal.RemoveListener(OnWorldMap);
        UserUpdatedEnergyProgressSignal.RemoveListener(OnUpdateEnergyProgress);
        ResourceBarAnimateResourceSignal.RemoveListener(ResourceBarAnimateResource);
        ShowResourceBarLayerSignal.RemoveListener(OnShow);
    }

    private void OnStartSP(ChallengeConfig challengeConfig)
    {
        view.Hide();
    }

    private void OnEndSP()
    {
        view.Show();
    }

    /// <summary>
    /// Leaving a singleplayer game restores the config's type list before rebuilding the bar.
    /// </summary>
    private void OnWorldMap()
    {
        ResetResources();
        UpdateResources();
    }

    private void ResetResources()
    {
        _resourcesToShow.Clear();

        // Entries are copied one by one, so _resourcesToShow is a separate list with the same
        // types in the same order.
        for (int i = 0; i < MonoSingleton<Config>.Instance.MainMenuResources.Count; i++)
        {
            ResourceType resource = MonoSingleton<Config>.Instance.MainMenuResources[i];
            _resourcesToShow.Add(resource);
        }
    }

    private void UpdateResources()
    {
        // Clearing first also empties the view's type-to-item map, which SpawnItem needs because
        // it adds each type as a new key.
        view.Clear();

        foreach (var resourceType in _resourcesToShow)
        {
            int amount = 0;
            float energyPercent = 0f;

            // Energy types read an amount and a refill fraction from the profile. Every other type
            // reads its count from currency and keeps a percent of 0.
            if (resourceType == ResourceType.MpEnergy)
            {
                amount = User.profile.MpEnergy.GetEnergyAmount();
                energyPercent = User.profile.MpEnergy.GetEnergyPercent();
            }
            else if (resourceType == ResourceType.SpEnergy)
            {
                amount = User.profile.SpEnergy.GetEnergyAmount();
                energyPercent = User.profile.SpEnergy.GetEnergyPercent();
            }
            else
            {
                amount = User.currency.get(resourceType);
            }

            ResourceConfig config = MonoSingleton<Config>.Instance.GetResourceConfig(resourceType);
            // Types without a config are skipped, so they get no item and HasEnergy returns false
            // for them.
            if (config == null)
            {
                continue;
            }

            bool animate = CheckIfAnimate(config.ResourceType);

            // Premium users get amount -1 and percent 0. The view turns these into the alternate
            // amount display and, for energy types, a hidden refill counter.
            if (User.profile.HasPremium()) {
                amount = -1;
                energyPercent = 0f;
            }
            
            view.SpawnItem(config, amount, energyPercent, animate);
        }

        // Because the list is held by reference, this also empties the list that was passed to
        // ResourceBarAnimateResource.
        _storedAnimatedResourceTypes.Clear();
    }

    private bool CheckIfAnimate(ResourceType resourceType)
    {
        return _storedAnimatedResourceTypes.Contains(resourceType);
    }

    private void CheckUpdateResources()
    {
        UpdateResources();
    }

    private void UpdatedEnergyAmount()
    {
        UpdateEnergy();
    }

    private void UpdateEnergy()
    {
        // Premium skips this in-place update, so the -1 display from UpdateResources stays. Only
        // SpEnergy is refreshed here, and only when its item exists.
        if (User.profile.HasPremium()) return;
        if (view.HasEnergy(ResourceType.SpEnergy)) {
            int amount = User.profile.SpEnergy.GetEnergyAmount();
            float energyPercent = User.profile.SpEnergy.GetEnergyPercent();
            view.UpdateEnergy(ResourceType.SpEnergy, amount, energyPercent);
        }
    }

    private void OnUpdateEnergyProgress()
    {
        UpdateEnergy();
    }

    private void OnLoggedIn(bool status)
    {
        if (status)
        {
            // A login with challenge data still at its default leaves the bar as it was, neither
            // shown nor rebuilt.
            if (UserService.CurrentUser.challenges.IsDefaultData())
            {
                return;
            }

            OnShow();
        }
        else
        {
            view.Hide();
        }
    }

    private void OnShow()
    {
        // Items are rebuilt every time the bar is shown.
        view.Show();
        UpdateResources();
    }

    private void OnLoggedOut()
    {
        view.Hide();
    }

    private void ResourceBarAnimateResource(List<ResourceType> resourceTypes)
    {
        // The caller's list is stored, not copied.
        _storedAnimatedResourceTypes = resourceTypes;
    }
}
