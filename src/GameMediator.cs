/*
 * Runs the question-round UI. It listens for signals that open the layer, start and end each
 * question, cancel the round, fade out and start the game, and it reads the shared
 * CurrentGameModel singleton for question and answer data. Coroutines play the start and
 * end-of-question animations, and the end sequence dispatches AnswerFeedbackCompleteSignal once
 * its feedback is shown. The static IsAnimating flag is set when feedback begins. It is cleared
 * when the next question is set up, or after the feedback of the last question.
 */
using System.Collections;
using System.Collections.Generic;
using QuadaTix.Framework;
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;

public class GameMediator : Mediator
{
    [Inject] public GameView view { get; set; }

    [Inject] public ClickedAnswerSignal ClickedAnswerSignal { get; set; }
    [Inject] public AnswerFeedbackCompleteSignal AnswerFeedbackCompleteSignal { get; set; }
    [Inject] public ClickedGiveUpSignal ClickedGiveUpSignal { get; set; }
    [Inject] public FadeOutGameLayerSignal FadeOutGameLayerSignal { get; set; }
    [Inject] public OpenGameLayerSignal OpenGameLayer { get; set; }
    [Inject] public EndQuestionSignal EndQuestionSignal { get; set; }
    [Inject] public StartQuestionSignal StartQuestionSignal { get; set; }
    [Inject] public CancelRoundSignal CancelRoundSignal { get; set; }
    [Inject] public StartGameSignal StartGameSignal { get; set; }
    [Inject] public StopGameSignal StopGame { get; set; }

    [Inject] public ICurrentUserModel User { get; set; }

    /// <summary>
    /// Static, so it is shared by all instances and readable without one. It stays true from the
    /// start of one question's feedback until the next question is set up.
    /// </summary>
    public static bool IsAnimating { get; set; }

    public override void OnRegister()
    {
        view.PressCloseSignal.AddListener(AbortChallenge);
        OpenGameLayer.AddListener(ShowView);
        FadeOutGameLayerSignal.AddListener(FadeOut);
        EndQuestionSignal.AddListener(EndQuestion);
        StartQuestionSignal.AddListener(StartQuestion);
        CancelRoundSignal.AddListener(CancelRound);
        StartGameSignal.AddListener(OnStartGame);
        ClickedAnswerSignal.AddListener(OnClickedAnswer);
    }

    public override void OnRemove()
    {
        view.PressCloseSignal.RemoveListener(AbortChallenge);
        OpenGameLayer.RemoveListener(ShowView);
        FadeOutGameLayerSignal.RemoveListener(FadeOut);
        EndQuestionSignal.RemoveListener(EndQuestion);
        StartQuestionSignal.RemoveListener(StartQuestion);
        CancelRoundSignal.RemoveListener(CancelRound);
        StartGameSignal.RemoveListener(OnStartGame);
        ClickedAnswerSignal.RemoveListener(OnClickedAnswer);
    }
    
    private void CancelRound()
    {
        // Stops the game first, then dispatches an answer id of -1. EndQuestionAnimation treats -1
        // as canceled and shows "times up".
        StopGame.Dispatch();
        ClickedAnswerSignal.Dispatch(-1);
    }

    private void FadeOut()
    {
        view.FadeOut();
    }
    
    private void ShowView(ChallengeConfig challenge)
    {
        view.Show();
        ResetQuestions();
    }

    private void ResetQuestions()
    {
        var game = Singleton<CurrentGameModel>.Instance.GetGame();
        // Spawns one progress dot per question; a game with 5 questions gets 5 dots.
        view.SpawnDots(game.Questions.Count);
    }

    private void EndQuestion()
    {
        StartCoroutine(EndQuestionAnimation());
    }

    private IEnumerator EndQuestionAnimation()
    {
        // Waits one frame before reading the game model.
        yield return 0;
        var game = Singleton<CurrentGameModel>.Instance.GetGame();
        var correctAnswerId = game.GetCorrectAnswerId();
        var answeredId = game.GetAnswerIndex();
        bool isCorrect = answeredId == correctAnswerId;
        int opponentAnswerId = game.GetOpponentAnswerId();
        bool isCanceled = (answeredId == -1);
        // Example: with 5 questions, index 4 is the last because 4 + 1 == 5.
        bool isLastQuestion = game.CurrentQuestionIndex + 1 == game.Questions.Count;

        IsAnimating = true;

        // By default the local player uses slot 2 with user1's avatar and the opponent uses slot 1
        // with user2's avatar. If the current user is user2, both slots and sprites are swapped.
        int mySlot = 2;
        int opponentSlot = 1;
        Sprite mySprite = game.user1.profile.Avatar.GetSprite();
        Sprite otherSprite = game.user2.profile.Avatar.GetSprite();

        if (game.user2.getNickname() == User.Nickname)
        {
            mySlot = 1;
            opponentSlot = 2;

            var temp = mySprite;
            mySprite = otherSprite;
            otherSprite = temp;
        }
            


        if (!isCanceled)
        {
            view.SetPlayerImage(answeredId, mySprite, mySlot);

            // Waits a random 0.5 to 1 second. After each wait the coroutine stops if the Game
            // layer is no longer being shown, so feedback does not play onto a closed layer.
            var seconds = Singleton<RandomGenerator>.Instance.NextFloat(0.5f, 1f);
            yield return new WaitForSeconds(seconds);
            if (Singleton<LayerManager>.Instance.GetAction(Layer.Game) != UIAction.Show) { yield break; }
        }

        if (opponentAnswerId != -1)
        {
            bool show = true;

            // In a multiplayer game where the current user is the first player, the opponent's
            // pick is not drawn.
            var isMultiplayerGame = game is MultiplayerGame;
            if(isMultiplayerGame)
            {
                var multiplayerGame = game as MultiplayerGame;

                bool isCurrentUserPlayer1 = multiplayerGame.IsCurrentUserFirstPlayer();
                if(isCurrentUserPlayer1)
                {
                    show = false;
                }
            }

            if(show)
                view.SetPlayerImage(opponentAnswerId, otherSprite, opponentSlot);
        }   

        if (!isCanceled)
        {
            MonoSingleton<SoundManager>.Instance.Play("QuestionSelectOpponent");
        }
        
        yield return new WaitForSeconds(0.5f);
        if (Singleton<LayerManager>.Instance.GetAction(Layer.Game) != UIAction.Show) { yield break; }

        // A canceled answer (-1) compares unequal to the correct id, so its dot is marked Wrong.
        view.ChangeDotStatus(isCorrect);

        if (isCorrect)
        {
            view.ShowCorrectText();
        }
        else if (!isCanceled)
        {
            view.ShowWrongText();
        }
        else
        {
            view.ShowTimesUp();
        }

        yield return new WaitForSeconds(Config.Instance.GameFadeOutDelay);
        if (Singleton<LayerManager>.Instance.GetAction(Layer.Game) != UIAction.Show) { yield break; }

        view.FadeOutQuestions();
        view.ResetRound();
        yield return new WaitForSeconds(0.5f);
        if (Singleton<LayerManager>.Instance.GetAction(Layer.Game) != UIAction.Show) { yield break; }

        // IsAnimating is cleared here only after the last question. For earlier questions it stays
        // set until StartQuestionCoroutine clears it.
        if (isLastQuestion)
        {
            IsAnimating = false;
        }
        AnswerFeedbackCompleteSignal.Dispatch();
        yield return null;
    }

    private void StartQuestion()
    {
        StartCoroutine(StartQuestionCoroutine());
    }

    private IEnumerator StartQuestionCoroutine()
    {
        yield return 0;
        var game = Singleton<CurrentGameModel>.Instance.GetGame();
        var question = game.GetCurrentQuestion();

        bool firstQuestion = game.CurrentQuestionIndex == 0;
        // The first question fades in the whole layer, and FadeIn chains into FadeInQuestions.
        // Later questions only fade in the questions.
        if (firstQuestion)
        {
            view.FadeIn(); // Question layer and Buttons to be faded in
        }
        else
        {
            view.FadeInQuestions(); // Buttons only to be faded in 
        }
        view.SetQuestionText(question);
        view.HideImages();
        // Marks the current question's dot as active; the dot index comes from
        // CurrentQuestionIndex.
        view.ChangeDotStatus(GameView.DotStatus.Active);
        SetQuestionImage();

        // Keeps the close button locked while the question is set up; OnStartGame unlocks it.
        view.SetClickInteractable(false);

        //Bonus Question is the last question in the list
        if (game is MultiplayerGame)
        {
            // The bonus banner shows only in multiplayer games, on the final question (index Count
            // - 1).
            bool isLastQuestion = game.CurrentQuestionIndex == game.Questions.Count - 1;
            if (isLastQuestion)
            {
                view.ActivateBonusQuestion();
            }
        }

        IsAnimating = false;
        yield return null;
    }

    private void SetQuestionImage()
    {
        var game = Singleton<CurrentGameModel>.Instance.GetGame();
        var topicId = game.GetCurrentQuestion().GetTopicId();
        List<int> topicIds = new List<int> { topicId };
        int world = (int)game.ChallengeConfig.World;
        // Asks QuestionImages for a sprite for this world and topic, with the Sprite overload
        // below as the callback that hands the result to the view.
        Singleton<QuestionImages>.Instance.GetSprite(world, topicIds, SetQuestionImage);
    }

    private void SetQuestionImage(Sprite sprite)
    {
        view.SetQuestionImage(sprite);
    }

    private void AbortChallenge()
    {
        ClickedGiveUpSignal.Dispatch();
    }

    private void OnStartGame()
    {
        // Unlocks only the close button; OnClickedAnswer locks it again when an answer is picked.
        view.SetClickInteractable(true);
    }

    private void OnClickedAnswer(int answerId)
    {
        view.SetClickInteractable(false);
    }
}
