/*
 * Lets the settings screen step through the configured languages. Prev and next move the profile's
 * language one place in Config.Languages with wraparound, load it and show its localized name.
 * Opening settings shows the current language. UserService.UpdateUser is called only on close, and
 * only if the language changed since the last close.
 */
using System;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class SwitchLanguagesMediator : Mediator
{
	[Inject]
	public SwitchLanguagesView view { get; set; }
	
	[Inject] 
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }
	
	[Inject]
	public OpenSettingsSignal OpenSettingsSignal { get; set; }
	
	public override void OnRegister()
	{
		view.OnClickPrev.AddListener(OnClickPrev);
		view.OnClickNext.AddListener(OnClickNext);
		view.OnClickClose.AddListener(OnClickClose);
		
		OpenSettingsSignal.AddListener(OnOpenSettings);
	}

	public override void OnRemove()
	{
		view.OnClickPrev.RemoveListener(OnClickPrev);
		view.OnClickNext.RemoveListener(OnClickNext);
		view.OnClickClose.RemoveListener(OnClickClose);
		
		OpenSettingsSignal.RemoveListener(OnOpenSettings);
	}

	private void OnOpenSettings()
	{
		SetUI();
	}
	
	private void OnClickPrev()
	{
		SetLanguage(-1);
	}

	private void OnClickNext()
	{
		SetLanguage(1);
	}

	private void SetUI()
	{
		string language = GetLanguage();
		Language lang = Language.GetLanguage(language);
		SetUI(lang);
	}

	private void SetUI(Language language)
	{
		string localKey = language.LocaKey;
		string text = TextManager.GetText(localKey);
		view.SetText(text);
	}

	private void SetLanguage(int index)
	{
		int newIndex = IncreaseIndex(index);
		Language language = Language.GetLanguageByIndex(newIndex);
		SetLanguage(language.LanguageName);
		
		SetUI(language);
		userUpdated = true;
	}
	
	/// <summary>
	/// The step wraps at both ends. With three languages, index 0 minus 1 becomes 2 and index 2
	/// plus 1 becomes 0. Any out-of-range result snaps to the opposite end.
	/// </summary>
	private int IncreaseIndex(int index)
	{
		string language = GetLanguage();
		int groupIndex = GetIndexOfLanguage(language);
		groupIndex += index;

		if (groupIndex < 0)
			groupIndex = MonoSingleton<Config>.Instance.Languages.Count - 1;

		if (groupIndex >= MonoSingleton<Config>.Instance.Languages.Count)
			groupIndex = 0;

		return groupIndex;
	}

	/// <summary>
	/// A language not found in the list is treated as index 0, so next from an unknown language
	/// goes to index 1.
	/// </summary>
	private int GetIndexOfLanguage(string searchedLanguage)
	{
		for (int i = 0; i < MonoSingleton<Config>.Instance.Languages.Count; i++)
		{
			Language lang = MonoSingleton<Config>.Instance.Languages[i];
			if (lang.LanguageName == searchedLanguage)
			{
				return i;
			}
		}

		return 0;
	}

	private string GetLanguage()
	{
		return User.profile.GetLanguage();
	}

	private void SetLanguage(string language)
	{
		User.profile.SetLanguage(language);
		MonoSingleton<LanguageManager>.Instance.loadLanguage(language);
	}

	/// <summary>
	/// Set by each language change and cleared on close, so several changes in one visit lead to a
	/// single UpdateUser call with Profile.
	/// </summary>
	private bool userUpdated = false;
	private void OnClickClose()
	{
		if (!userUpdated)
		{
			return;
		}

		userUpdated = false;
		
		UserService.UpdateUser(UpdateType.Profile, true);
	}
}
