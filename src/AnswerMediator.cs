/*
 * Drives one answer button per mediator, identified by the view's Index into the current
 * question's answers. A question start shows the button locked, and the game start unlocks it. A
 * press stops the game and reports the chosen answer's ID rather than its index. At question end a
 * coroutine plays the selected, success or fail animations with sounds, then reveals the correct
 * answer if it was not already shown as a right pick.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;

public class AnswerMediator : Mediator
{
    [Inject] public AnswerView view { get; set; }
    [Inject] public ClickedAnswerSignal ClickedAnswerSignal { get; set; }
    [Inject] public StartGameSignal StartGameSignal { get; set; }
    [Inject] public StopGameSignal StopGameSignal { get; set; }
    [Inject] public StartQuestionSignal StartQuestionSignal { get; set; }
    [Inject] public EndQuestionSignal EndQuestionSignal { get; set; }
    [Inject] public UpdateAnswersSignal UpdateAnswers { get; set; }

	public override void OnRegister()
	{
        view.PressAnswerSignal.AddListener(PressAnswerButton);
        StartGameSignal.AddListener(StartGame);
        StopGameSignal.AddListener(StopGame);
        StartQuestionSignal.AddListener(StartQuestion);
        EndQuestionSignal.AddListener(EndQuestion);
        UpdateAnswers.AddListener(UpdateAnswersVisibility);
	}

    public override void OnRemove()
    {
        view.PressAnswerSignal.RemoveListener(PressAnswerButton);
        StartGameSignal.RemoveListener(StartGame);
        StopGameSignal.RemoveListener(StopGame);
        StartQuestionSignal.RemoveListener(StartQuestion);
        EndQuestionSignal.RemoveListener(EndQuestion);
        UpdateAnswers.RemoveListener(UpdateAnswersVisibility);
    }

    /// <summary>
    /// Answers of the current question, set by StartQuestion; PressAnswerButton,
    /// EndQuestionAnimation and UpdateAnswersVisibility index it by view.Index, so StartQuestion
    /// must have run first.
    /// </summary>
    private List<Answer> _answers;

    private void StartQuestion()
    {
        var game = CurrentGameModel.Instance.GetGame();
        var question = game.GetCurrentQuestion();

        _answers = question.Answers;

        view.SetButtonVisibility(true);
        // The button is shown but stays locked until StartGame unlocks it.
        view.SetAnswersInteractable(false);
        view.AnimateButtonIdle();
    }

    private void EndQuestion()
    {
        view.SetAnswersInteractable(false);

        StartCoroutine(EndQuestionAnimation());
    }

    private IEnumerator EndQuestionAnimation()
    {
        yield return 0; //important, fix for #1667. Game.SetAnswerIndex sets the answer index after the signal is being dispatched. So wait for a frame to get proper answerIndex

        var game = CurrentGameModel.Instance.GetGame();
        var correctAnswerId = game.GetCorrectAnswerId();
        var answeredId = game.GetAnswerIndex();

        // An answer index of -1 means no answer was picked, so no button plays the selected
        // animation.
        var isCanceled = answeredId == -1;
        var isCorrect = answeredId == correctAnswerId;

        var answerId = _answers[view.Index].ID;

        var clickedThisButton = answerId == answeredId;
        var thisIsTheCorrectAnswer = answerId == correctAnswerId;

        if (!isCanceled && clickedThisButton)
        {
            view.AnimateButtonSelected();
        }

        // Timeline with a GameFadeOutDelay of 2: selected at 0 s, the clicked button's result at 1
        // s, and the correct button's late reveal at 1.5 s.
        yield return new WaitForSeconds(Config.Instance.GameFadeOutDelay * 0.5f);

        if (clickedThisButton)
        {
            if (isCorrect)
            {
				view.AnimateButtonSuccess();
                SoundManager.Instance.Play("AnswerCorrect", SoundManager.SoundType.Soundeffect, false, 1f, 0f, 0f);

            }
            else
            {
				view.AnimateButtonFail();
                SoundManager.Instance.Play("AnswerWrong", SoundManager.SoundType.Soundeffect, false, 1f, 0f, 0f);
            }
        }
        if (thisIsTheCorrectAnswer)
        {
            // Skips the reveal only when this correct button was itself clicked and right, since
            // it already played success above.
            if (!clickedThisButton || !isCorrect)
            {
                yield return new WaitForSeconds(Config.Instance.GameFadeOutDelay * 0.25f);

                view.AnimateButtonSuccess();
                SoundManager.Instance.Play("AnswerCorrect", SoundManager.SoundType.Soundeffect, false, 1f, 0f, 0f);
            }
        }
    }

    private void PressAnswerButton(int answerIndex)
    {
        // Stopping the game first halts the timer before the answer is reported.
        StopGameSignal.Dispatch();

        var answerId = _answers[answerIndex].ID;
        ClickedAnswerSignal.Dispatch(answerId);
    }

    private void StartGame()
    {
        view.SetAnswersInteractable(true);
    }

    private void StopGame()
    {
    }

    private void UpdateAnswersVisibility()
    {
        // Answers flagged invisible play the fail animation and stay locked; visible ones are made
        // clickable again.
        if (!_answers[view.Index].IsVisible)
        {
            view.AnimateButtonFail();
        }
        view.SetAnswersInteractable(_answers[view.Index].IsVisible);
    }
}
