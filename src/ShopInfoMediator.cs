using ZenveVik.Utils;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopInfoMediator : Mediator
{
	// Fields
	private IAPConfig _iapConfig;

	// Properties
	[Inject]
	public ShopInfoView view { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public OpenShopInfo OpenShopInfo { get; set; }

	[Inject]
	public ShopPurchaseSuccessful ShopPurchaseSuccessful { get; set; }

	[Inject]
	public UnlockSettingSignal UnlockSettingSignal { get; set; }

	// Methods
	private void OnDestroy ()
	{
		// Any exception while detaching during destruction is swallowed, so teardown continues.
		try
		{
			SignOut();
		}
		catch (System.Exception)
		{
		}
	}

	public override void OnRegister ()
	{
		view.OnClickSignal.AddListener(OnClickSignal);
		OpenShopInfo.AddListener(OnOpenShopInfo);
		ShopPurchaseSuccessful.AddListener(OnPurchaseCompleted);
	}

	public override void OnRemove ()
	{
		view.OnClickSignal.RemoveListener(OnClickSignal);
		OpenShopInfo.RemoveListener(OnOpenShopInfo);
		ShopPurchaseSuccessful.RemoveListener(OnPurchaseCompleted);
	}

	private void OnPurchaseCompleted ()
	{
		view.Hide();
	}

	private void OnOpenShopInfo (IAPConfig iapConfig)
	{
		_iapConfig = iapConfig;
		view.SetContent(iapConfig);
		view.Show();
	}

	private void OnClickSignal ()
	{
		// This requires OnOpenShopInfo to have run first, because _iapConfig is only set there.
		IAPItem item = _iapConfig.IAPItem;
		if (item == IAPItem.UnlockJungle || item == IAPItem.UnlockGrasslands || item == IAPItem.Season1Pass || item == IAPItem.Premium)
		{
			// Detaching first keeps the two purchase handlers attached at most once, even if the
			// button is clicked again before a result arrives. Removing a handler that was never
			// added does nothing.
			SignOut();
			MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseCompleted += inAppPurchaseCompleted;
			MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseFailed += inAppPurchaseFailed;
		}
		// Buy runs for every item, but only the four items listed above get result handlers. Other
		// items complete without this mediator reacting.
		MonoSingleton<InAppManager>.Instance.Buy(_iapConfig.IAPItem.ToString());
	}

	private void inAppPurchaseCompleted (InAppObject inApp)
	{
		// Handlers are detached before anything else, so one purchase result leads to at most one
		// unlock dispatch.
		SignOut();
		IAPItem item = inApp.IapItem;
		// The item reported by the purchase event decides this, not the item that was clicked. Any
		// other item ends here without unlocking anything.
		if (item != IAPItem.UnlockJungle && item != IAPItem.UnlockGrasslands && item != IAPItem.Season1Pass && item != IAPItem.Premium)
			return;

		// The unlock always targets the player's current highest setting, whatever item was
		// bought.
		int highestSetting = User.profile.HighestSetting;
		UnlockSettingSignal.Dispatch(highestSetting);
	}

	private void inAppPurchaseFailed (InAppObject obj, string message)
	{
		SignOut();
	}

	private void SignOut ()
	{
		MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseCompleted -= inAppPurchaseCompleted;
		MonoSingletonView<InAppLibrary>.Instance.onInAppPurchaseFailed -= inAppPurchaseFailed;
	}
}
public class ShopInfoView : BaseView<ShopInfoView>
{
	// Fields
	public Signal OnClickSignal = new Signal();
	public Text HeadlineText;
	public Text DescText;
	public Text PriceText;
	public Image Image;
	public GameObject Bought;
	public GameObject BuyButton;

	// Methods
	public void SetContent (IAPConfig iapConfig)
	{
		bool hasPremium = MonoSingleton<UserManager>.Instance.currentUser.profile.HasPremium();
		string price = StringUtils.Format(TextManager.GetText("shopinfo_buy_button"), new object[] { iapConfig.Price });
		HeadlineText.text = iapConfig.Headline;
		DescText.text = iapConfig.Desc;
		PriceText.text = price;
		Image.sprite = iapConfig.Sprite;
		// A consumable never counts as owned. For example, IsBought true with IsConsumable true
		// gives owned false, and it stays buyable.
		bool owned = iapConfig.IsBought && !iapConfig.IsConsumable;
		// With premium, every item shows as bought. BuyButton and Bought are always in opposite
		// states.
		bool canBuy = !hasPremium && !owned;
		BuyButton.SetActive(canBuy);
		Bought.SetActive(!canBuy);
	}

	public void ClickBuy ()
	{
		OnClickSignal.Dispatch();
	}
}
public class ShopMediator : Mediator
{
	// Properties
	[Inject]
	public ShopView view { get; set; }

	[Inject]
	public UserUpdatedResourcesSignal UserUpdatedResourcesSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickClose.AddListener(OnClickClose);
	}

	public override void OnRemove ()
	{
		view.OnClickClose.RemoveListener(OnClickClose);
	}

	private void OnClickClose ()
	{
		// Closing the shop always dispatches the resources-updated signal, with no payload.
		UserUpdatedResourcesSignal.Dispatch();
	}
}
public class ShopView : BaseView<ShopView>
{
	// Fields
	public Signal OnClickClose = new Signal();

	// Methods
	public void ClickClose ()
	{
		OnClickClose.Dispatch();
	}
}
public class TutorialChallenge01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialChallenge01View view { get; set; }

	[Inject]
	public StartQuestionSignal StartQuestionSignal { get; set; }

	[Inject]
	public StartGameSignal StartGame { get; set; }

	[Inject]
	public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

	[Inject]
	public StopGameSignal StopGame { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickContinueSignal.AddListener(OnClickContinue);
		StartQuestionSignal.AddListener(StartQuestion);
		LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
	}

	public override void OnRemove ()
	{
		view.OnClickContinueSignal.RemoveListener(OnClickContinue);
		StartQuestionSignal.RemoveListener(StartQuestion);
		StartGame.RemoveListener(StartTimer);
		LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
	}

	private void OnLoginSuccessful ()
	{
		// A player whose challenge data is not default is treated as experienced. All of these
		// tutorials are marked seen on this device, so none of them appear.
		if (UserService.CurrentUser.challenges.IsDefaultData())
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialTimeJoker, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialChallenge01, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialStartChallenge02, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNameInput, 1);
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialProfileSelection, 1);
	}

	private void OnClickContinue ()
	{
		// The pausing hook is removed before dispatching, so this StartGame resumes play instead
		// of being stopped again.
		StartGame.RemoveListener(StartTimer);
		StartGame.Dispatch();
		view.Hide();
	}

	private void StartQuestion ()
	{
		// The listener is removed first, so this check happens once per registration, even when it
		// returns early.
		StartQuestionSignal.RemoveListener(StartQuestion);
		if (!User.challenges.IsDefaultData())
			return;
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialChallenge01))
			return;

		// The flag is stored before showing, so the tutorial never shows again on this device,
		// however it gets closed.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialChallenge01, 1);
		view.Show();
		// The next StartGame is answered straight away with StopGame, which keeps play paused
		// while the pop-up is open.
		StartGame.AddListener(StartTimer);
	}

	private void StartTimer ()
	{
		// This is one-shot, so only the first StartGame after showing is stopped.
		StartGame.RemoveListener(StartTimer);
		StopGame.Dispatch();
	}
}
public class TutorialChallenge01View : BaseView<TutorialChallenge01View>
{
	// Fields
	public Signal OnClickContinueSignal = new Signal();

	// Methods
	public void ClickContinue ()
	{
		OnClickContinueSignal.Dispatch();
	}
}
public class TutorialChallengeClearMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialChallengeClearView view { get; set; }

	[Inject]
	public UnlockedChallengeSignal UnlockedChallengeSignal { get; set; }

	[Inject]
	public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		UnlockedChallengeSignal.AddListener(PrepareForTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		UnlockedChallengeSignal.RemoveListener(PrepareForTutorial);
		CloseSingleplayerGameSignal.RemoveListener(StartTutorial);
	}

	private void PrepareForTutorial (ChallengeConfig challengeConfig)
	{
		// The tutorial is armed by an unlock and appears on the next close of a single-player
		// game. The stored flag keeps later closes from showing it again.
		CloseSingleplayerGameSignal.AddListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialClearChallenge))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialClearChallenge, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
public class TutorialChallengeClearView : BaseView<TutorialChallengeClearView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
public class TutorialComic01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialComic01View view { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	[Inject]
	public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
	}

	public override void OnRemove ()
	{
		LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
	}

	private void OnLoginSuccessful ()
	{
		// The comic appears only on a first login, when name input is not yet done, and when this
		// is not the first game start on the device.
		if (!UserService.CurrentUser.IsFirstLogin())
			return;
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialNameInput))
			return;
		if (AcceptPrivacyPolicyMediator.IsFirstGamestartOnThisDevice)
			return;

		view.Show();
	}
}
public class TutorialComic01View : BaseView<TutorialComic01View>
{
	// Fields
	public float ShowDelay;

	// Methods
	public override void Show ()
	{
		// This replaces the default show so the layer appears after ShowDelay, and it also
		// disables the camera config.
		MonoSingleton<UIManager>.Instance.Switch(layer, UIAction.Show, ShowDelay);
		CamConfig.SetEnable(false);
	}

	public override void OnShow ()
	{
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.Default, -1f);
	}
}
public class TutorialComic03Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialComic03View view { get; set; }

	[Inject]
	public LoggedInSignal LoggedInSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnHideSignal.AddListener(OnHide);
		LoggedInSignal.AddListener(OnLoggedIn);
	}

	public override void OnRemove ()
	{
		view.OnHideSignal.RemoveListener(OnHide);
		LoggedInSignal.RemoveListener(OnLoggedIn);
	}

	private void OnLoggedIn (bool obj)
	{
		// The whale is hidden at login and shown again when this comic closes.
		SetWhale(false);
	}

	private void OnHide ()
	{
		// The static intro flag is cleared before the tutorial music is stopped.
		BgSound.IsInIntroTutorial = false;
		MonoSingleton<BgSound>.Instance.StopTutorialMucke();
		SetWhale(true);
	}

	private void SetWhale (bool status)
	{
		// Found under the Environment, as GameObject.Find misses the whale once it is hidden.
		GameObject.Find("Environment").transform.Find("MainMenu/Container/Ocean/Assets/HumpbackWhalesStart").gameObject.SetActive(status);
	}
}
public class TutorialComic03View : BaseView<TutorialComic03View>
{
	// Fields
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.MainMenu, -1f);
	}

	public override void OnHide ()
	{
		// Speed is forced back to normal before the jump animation plays.
		CamConfig.GetActive().GetComponent<Animator>().speed = 1f;
		CamConfig.GetActive().GetComponent<Animator>().Play("JumpToWater");
		OnHideSignal.Dispatch();
	}
}
public class TutorialCustomizeMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialCustomizeView view { get; set; }

	[Inject]
	public OpenCustomizingSignal OpenCustomizingSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		OpenCustomizingSignal.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		OpenCustomizingSignal.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialCustomizing))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialCustomizing, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
public class TutorialCustomizeView : BaseView<TutorialCustomizeView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
public class TutorialFifty01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialFifty01View view { get; set; }

	[Inject]
	public TimerTriggerFiftyFiftyTutorial TimerTriggerFiftyFiftyTutorial { get; set; }

	[Inject]
	public EndSingleplayerGameSignal EndSingleplayerGameSignal { get; set; }

	[Inject]
	public StopGameSignal StopGame { get; set; }

	[Inject]
	public StartGameSignal StartGame { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnCloseSiganl.AddListener(OnClose);
		TimerTriggerFiftyFiftyTutorial.AddListener(OnShow);
		// Ending the single-player game hides the pop-up, so it cannot outlive the round.
		EndSingleplayerGameSignal.AddListener(Hide);
	}

	public override void OnRemove ()
	{
		view.OnCloseSiganl.RemoveListener(OnClose);
		TimerTriggerFiftyFiftyTutorial.RemoveListener(OnShow);
		EndSingleplayerGameSignal.RemoveListener(Hide);
	}

	private void OnShow ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorial5050Joker))
			return;

		// The flag is stored before showing, then play is paused until the player closes the
		// pop-up.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
		view.Show();
		StopGame.Dispatch();
	}

	private void OnClose ()
	{
		StartGame.Dispatch();
	}

	private void Hide ()
	{
		view.Hide();
	}
}
public class TutorialFifty01View : BaseView<TutorialFifty01View>
{
	// Fields
	public Signal OnCloseSiganl = new Signal();

	// Methods
	public void ClickClose ()
	{
		OnCloseSiganl.Dispatch();
	}
}
public class TutorialKnowledgePassMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialKnowledgePassView view { get; set; }

	[Inject]
	public OpenKnowledgePassSignal OpenKnowledgePassSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		OpenKnowledgePassSignal.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		OpenKnowledgePassSignal.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialKnowledgePass))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialKnowledgePass, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
public class TutorialKnowledgePassView : BaseView<TutorialKnowledgePassView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
public class TutorialLifelinesMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialLifelinesView view { get; set; }

	[Inject]
	public StartTutorialLifelines StartTutorialLifelines { get; set; }

	[Inject]
	public StartTimerSignal StartTimerSignal { get; set; }

	[Inject]
	public StopTimerSignal StopTimerSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialLifelines.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialLifelines.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLifelines))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLifelines, "1");
		view.Show();
	}

	private void OnShow ()
	{
		// The timer is stopped while the pop-up is visible and restarted when it hides.
		StopTimerSignal.Dispatch();
	}

	private void OnHide ()
	{
		StartTimerSignal.Dispatch();
	}
}
public class TutorialLifelinesView : BaseView<TutorialLifelinesView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
public class TutorialLostMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialLostView view { get; set; }

	[Inject]
	public StartTutorialLost StartTutorialLostSignal { get; set; }

	[Inject]
	public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

	[Inject]
	public OpenStartGameLayerSignal OpenStartGameLayerSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialLostSignal.AddListener(StartTutorial);
		// Closing the game or opening the start layer both dismiss this tutorial.
		CloseSingleplayerGameSignal.AddListener(EndTutorial);
		OpenStartGameLayerSignal.AddListener(EndTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialLostSignal.RemoveListener(StartTutorial);
		CloseSingleplayerGameSignal.RemoveListener(EndTutorial);
		OpenStartGameLayerSignal.RemoveListener(EndTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLost))
			return;

		view.Show();
	}

	private void EndTutorial ()
	{
		view.Hide();
	}

	private void OnShow ()
	{
		// The flag is stored on actual display rather than on request, so a request that never
		// shows the layer does not use up the tutorial.
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialLost))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLost, 1);
	}

	private void OnHide () { }
}
public class TutorialLostView : BaseView<TutorialLostView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
public class TutorialNameInputMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialNameInputView view { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	[Inject]
	public LoggedOutSignal LoggedOutSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickNameSendSignal.AddListener(OnClickNameSend);
		LoggedOutSignal.AddListener(OnLoggedOut);
	}

	public override void OnRemove ()
	{
		view.OnClickNameSendSignal.RemoveListener(OnClickNameSend);
		LoggedOutSignal.RemoveListener(OnLoggedOut);
	}

	private void OnLoggedOut ()
	{
		// Logging out clears any typed name.
		view.SetNickNameInput(string.Empty);
	}

	private void OnClickNameSend ()
	{
		string nickname = view.NameTextInput.text;
		// Input made only of whitespace is rejected as invalid.
		if (nickname.Trim().Length == 0)
		{
			view.ShowTextInvalid(true);
			return;
		}
		// Length is checked on the untrimmed text, and that text is what gets stored. For example,
		// "  abc" counts as 5 characters.
		if (nickname.Length > MonoSingleton<Config>.Instance.NicknameMaxChars)
		{
			view.ShowTextTooLong(true);
			return;
		}

		// The nickname is written to the model before the server update, and it is not reverted if
		// the update reports an error.
		User.Nickname = nickname;
		view.EnableDisableSendBtn(false);
		TaskAccountUpdate task = UserService.UpdateUser(UpdateType.Nickname, true);
		task.onTaskSucceeded += (Task sender) =>
		{
			// A minor error named anything other than "none" shows the failure message, and the
			// tutorial stays open for another try.
			if (sender.minorError.name != "none")
			{
				view.ShowErrorMessage(true);
			}
			else
			{
				Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNameInput, 1);
				view.ShowNextLayer();
			}
			view.EnableDisableSendBtn(true);
		};
		// The button is re-enabled after 3 seconds whatever the task does, so a missing callback
		// cannot leave it locked.
		Singleton<Timer>.Instance.Add(3f, () => view.EnableDisableSendBtn(true));
	}
}
public class TutorialNameInputView : BaseView<TutorialNameInputView>
{
	// Fields
	public Signal OnClickNameSendSignal = new Signal();
	public InputField NameTextInput;
	public GameObject TextFailed;
	public GameObject TextTooLong;
	public GameObject TextInvalid;
	public Button SendButton;

	// Methods
	public override void OnShow ()
	{
		EnableDisableSendBtn(true);
		ShowErrorMessage(false);
		ShowTextTooLong(false);
		ShowTextInvalid(false);
		TriggerNameInput();
	}

	public void TriggerNameInput ()
	{
		// Selecting the field and simulating a tap focuses the input as soon as the layer shows.
		EventSystem.current.SetSelectedGameObject(NameTextInput.gameObject, null);
		NameTextInput.OnPointerClick(new PointerEventData(EventSystem.current));
	}

	public void ClickNameSend ()
	{
		OnClickNameSendSignal.Dispatch();
	}

	public void EnableDisableSendBtn (bool status)
	{
		SendButton.interactable = status;
	}

	/// <summary>
	/// The three messages are mutually exclusive. Showing one always hides the other two.
	/// </summary>
	public void ShowErrorMessage (bool status = true)
	{
		TextFailed.SetActive(status);
		TextTooLong.SetActive(false);
		TextInvalid.SetActive(false);
	}

	public void ShowNextLayer ()
	{
		float delay = 0.5f;
		// The next layer shows and this one hides with the same 0.5 s delay, so they switch
		// together.
		MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialProfileSelection, UIAction.Show, delay);
		MonoSingleton<UIManager>.Instance.Switch(layer, UIAction.Hide, delay);
	}

	public void SetNickNameInput (string name = "")
	{
		NameTextInput.text = name;
	}

	public void ShowTextTooLong (bool status = true)
	{
		TextFailed.SetActive(false);
		TextTooLong.SetActive(status);
		TextInvalid.SetActive(false);
	}

	public void ShowTextInvalid (bool status = true)
	{
		TextFailed.SetActive(false);
		TextTooLong.SetActive(false);
		TextInvalid.SetActive(status);
	}
}
public class TutorialNoEnergyMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialNoEnergyView view { get; set; }

	[Inject]
	public StartTutorialNoEnergy StartTutorialNoEnergy { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		StartTutorialNoEnergy.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		StartTutorialNoEnergy.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialNoEnergy))
			return;

		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNoEnergy, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}
public class TutorialNoEnergyView : BaseView<TutorialNoEnergyView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}
