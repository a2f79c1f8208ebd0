/*
 * Holds the nickname field, the send button and three message texts for the name-input tutorial.
 * Each Show* method sets its own text from the argument and always turns the other two off, so at
 * most one shows. On show it enables the button, clears all messages and focuses the field. The
 * send click reaches the mediator as a signal.
 */
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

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
		EventSystem.current.SetSelectedGameObject(NameTextInput.gameObject, null);
		// After the field is selected, a synthetic pointer click activates it as if the player had
		// tapped it.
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

	public void ShowErrorMessage (bool status = true)
	{
		TextFailed.SetActive(status);
		TextTooLong.SetActive(false);
		TextInvalid.SetActive(false);
	}

	public void ShowNextLayer ()
	{
		float delay = 0.5f;
		// Both switches use the same 0.5 s delay, so the profile-selection layer appears as this
		// layer hides.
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
