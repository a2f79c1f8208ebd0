/*
 * Wraps one answer button. It finds its Button and Animator on the same object in Start, turns a
 * click into PressAnswerSignal carrying its Index, and exposes show, lock and animation helpers
 * for the mediator.
 */
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using QuadaTix.Framework;


public class AnswerView : BaseView<AnswerView>
{
    public Signal<int> PressAnswerSignal = new Signal<int>();

    private Button Button;
    private Animator Animator;
    public int Index;

    protected override void Start()
    {
        base.Start();

        Button = GetComponent<Button>();
        Animator = GetComponent<Animator>();
        Button.onClick.AddListener(PressAnswerButton);
    }

    public void PressAnswerButton()
    {
        // The button locks itself before dispatching, so a second click cannot send another
        // answer.
        SetAnswersInteractable(false);

        PressAnswerSignal.Dispatch(Index);
    }

    public void SetButtonVisibility(bool active)
    {
        Button.gameObject.GetComponent<Image>().enabled = active;
        SetAnswersInteractable(active);
        // Expects child objects named "Color" and "Text"; Find returns null otherwise, and this
        // line then throws.
        Button.gameObject.transform.Find("Color").gameObject.SetActive(active);
        Button.gameObject.transform.Find("Text").gameObject.SetActive(active);
    }

    public void SetAnswersInteractable(bool status)
    {
        Button.gameObject.GetComponent<Button>().interactable = status;
    }

    public void AnimateButtonIdle()
    {
        // Each state name passed to Play must exist in the Animator's controller.
        Animator.Play("Idle");
    }

    public void AnimateButtonFail()
    {
        Animator.Play("Fail");
    }

    public void AnimateButtonSuccess()
    {
        Animator.Play("Success");
    }

    public void AnimateButtonSelected()
    {
        Animator.Play("Selected");
    }
}
