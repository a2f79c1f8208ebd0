/*
 * Holds the question screen's UI references and does the visual work for GameMediator. Start
 * caches two avatar slots per answer button. SetQuestionText then fills the texts and stores the
 * answer list, which later slot lookups need. SpawnDots creates the progress dots, and
 * ChangeDotStatus updates the one at the current question index. The Animator clips, timed sounds
 * and the feedback texts handle fades and answer feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using QuadaTix.Framework;

public class GameView : BaseView<GameView>
{
    public Text QuestionText;
    public Image QuestionImage;
    public List<Button> AnswerButtons;
    public Button CloseButton;
    public Transform DotContainer;
    public GameObject DotPrefab;
    public Animator ContainerAnimator;

    private List<Answer> _answers;
    /// <summary>
    /// Filled by SpawnDots. ChangeDotStatus indexes it by CurrentQuestionIndex, so dots must be
    /// spawned first.
    /// </summary>
    private GameObject[] _dotList;
    /// <summary>
    /// Slots for answer i: Player2Slot sits at index i and Player1Slot at index answerCount + i.
    /// With 4 answers, 0 to 3 are Player2 and 4 to 7 are Player1.
    /// </summary>
    GameObject[] _answerPlayerSlots;
    Image[] _answerPlayerSlotsPic;

    public GameObject CorrectText;
    public GameObject WrongText;
    public GameObject TimesUp;
    public GameObject BonusQuestion;
    private int _answeredIndex = 0;

    private bool _isCorrect = false;

    public enum DotStatus
    {
        None,
        Active,
        Wrong,
        Right
    }

    public Signal PressCloseSignal = new Signal();

    protected override void Start()
    {
        base.Start();

        const int ANSWER_COUNT = 4;
        StorePlayerSlots(ANSWER_COUNT);
        StorePlayerSlotPics(ANSWER_COUNT);

        // Turns the close button's click into PressCloseSignal, which GameMediator handles.
        CloseButton.onClick.AddListener(() => PressCloseSignal.Dispatch());
    }

    void StorePlayerSlots(int answerCount)
    {
        _answerPlayerSlots = new GameObject[answerCount*2];
        for (int i = 0; i < AnswerButtons.Count; i++)
        {
            _answerPlayerSlots[i] = AnswerButtons[i].transform.Find("PlayerSlotMask/Player2Slot").gameObject;
            _answerPlayerSlots[answerCount + i] = AnswerButtons[i].transform.Find("PlayerSlotMask/Player1Slot").gameObject;
        }
    }

    void StorePlayerSlotPics(int answerCount)
    {
        _answerPlayerSlotsPic = new Image[answerCount*2];
        for(int i =0; i< answerCount; i++)
        {
            // Reads the slots that StorePlayerSlots stored, so that method must run first.
            _answerPlayerSlotsPic[i] = _answerPlayerSlots[i].transform.Find("ProfilePic").GetComponent<Image>();
            _answerPlayerSlotsPic[answerCount + i] = _answerPlayerSlots[answerCount + i].transform.Find("ProfilePic").GetComponent<Image>();
        }
    }

    public void SetQuestionText(Question question)
    {
        QuestionText.text = question.GetTxtQuestion();

        _answers = question.Answers;
        for (var i = 0; i < AnswerButtons.Count; i++)
        {
            var text = _answers[i].Text;
            // Hidden answers keep their button but show an empty label.
            if (!_answers[i].IsVisible)
            {
                SetButtonText(i, string.Empty);
                continue;
            }
            // In static debug mode, the right answer's label gets " <-" appended.
            if (InitManager.StaticDebug && _answers[i].ID == question.GetRightAnswer())
            {
                text = text + " <-";
            }
            SetButtonText(i, text);
        }
    }

    private void SetButtonText(int index, string text)
    {
        AnswerButtons[index].transform.Find("Text").GetComponent<Text>().text = text;
    }

    public void SpawnDots(int count)
    {
        // Clears the old dots first, so repeated calls do not pile up dots from earlier games.
        DestroyChildren(DotContainer);
        _dotList = new GameObject[count];
        for (var i = 0; i < count; i++)
        {
            var newDot = SpawnPrefab(DotPrefab, DotContainer, true);
            _dotList[i] = newDot;
        }
    }

    public void ChangeDotStatus(bool isCorrect)
    {
        DotStatus dotStatus = isCorrect ? DotStatus.Right : DotStatus.Wrong;
        ChangeDotStatus(dotStatus);
    }

    public void ChangeDotStatus(DotStatus dotStatus)
    {
        var game = Singleton<CurrentGameModel>.Instance.GetGame();
        var dotIndex = game.CurrentQuestionIndex;

        if (_dotList.Length <= dotIndex)
        {
            Debug.LogError("DotList hasn't an index " + dotIndex);
            return;
        }

        // Any status other than Active turns off the DotActive child. The child named "Dot" plus
        // the status is then switched on: Right enables "DotRight" and Wrong enables "DotWrong".
        if (dotStatus != DotStatus.Active)
        {
            _dotList[dotIndex].transform.Find("DotActive").gameObject.SetActive(false);
        }
        _dotList[dotIndex].transform.Find("Dot" + dotStatus).gameObject.SetActive(true);
    }

    public void FadeIn()
    {
        // show the title
        ContainerAnimator.Play("FadeIn");
        // Calls FadeInQuestions after 0.5833333 seconds, so the question part plays once the title
        // animation has begun.
        Singleton<Timer>.Instance.Add(0.5833333f, FadeInQuestions);
    }

    public void FadeInQuestions()
    {
        // Does nothing when the Game layer is not being shown. This guards the delayed call queued
        // by FadeIn.
        if (Singleton<LayerManager>.Instance.GetAction(Layer.Game) != UIAction.Show)
        {
            return;
        }

        // show the question
        ContainerAnimator.Play("FadeInQuestion");

        MonoSingleton<SoundManager>.Instance.Play("QuestionAppearSlide", loop: false, delay: 0.2f);
        // Each delay is written as a difference; they work out to 0.2, 1.5, 2.75, 3.0 and 3.1
        // seconds.
        MonoSingleton<SoundManager>.Instance.Play("AnswersSlideTogether", loop: false, delay: 3.5f - 2f);
        MonoSingleton<SoundManager>.Instance.Play("TimeBarSlide", loop: false, delay: 5.75f - 3.0f);
        MonoSingleton<SoundManager>.Instance.Play("LifeLineSlide1", loop: false, delay: 6f - 3.0f);
        MonoSingleton<SoundManager>.Instance.Play("LifeLineSlide2", loop: false, delay: 6.1f - 3.0f);
    }

    public void FadeOutQuestions()
    {
        // hide the question
        ContainerAnimator.Play("FadeOutQuestion");
    }

    public void SetPlayerImage(int answerId, Sprite sprite, int slotCount)
    {
        // instantiate the icon of the player to the answer they have chosen
        var answerIndex = GetAnswerIndexByAnswerId(answerId);
        SetPlayerImageToSlot(slotCount, sprite, answerIndex);
    }

    void SetPlayerImageToSlot(int slotCount, Sprite sprite, int answerIndex)
    {
        // Turns a slot number (1 or 2) into the half of the slot arrays it uses. Example: slot 2
        // with answer index 3 gives 3 + 8 - 4 = 7, the Player1Slot of the fourth button.
        answerIndex += (slotCount * 4) - 4;
        _answerPlayerSlotsPic[answerIndex].sprite = sprite;
        _answerPlayerSlots[answerIndex].SetActive(true);
    }

    public void HideImages()
    {
        // remove the images from the answers
        for (int i = 0; i < _answerPlayerSlots.Length; i++)
        {
            _answerPlayerSlots[i].SetActive(false);
        }
    }

    private int GetAnswerIndexByAnswerId(int answerId)
    {
        // Linear search over the answers SetQuestionText stored. Returns the button position of
        // the matching id, or -1 when none matches.
        for (int i = 0; i < _answers.Count; i++)
        {
            if (_answers[i].ID == answerId)
            {
                return i;
            }
        }
        return -1;
    }

    public void FadeOut()
    {
        StartCoroutine(EndGameAnim());
    }

    IEnumerator EndGameAnim()
    {
        // Fades out the questions at the end of the frame, then fades out the whole container half
        // a second later.
        yield return new WaitForEndOfFrame();
        FadeOutQuestions();
        yield return new WaitForSeconds(0.5f);
        ContainerAnimator.Play("FadeOut");
    }

    public void SetQuestionImage(Sprite sprite)
    {
        // Destroys the previous sprite's texture when that sprite is not packed into an atlas, so
        // the replaced texture does not stay in memory.
        if (QuestionImage.sprite != null && !QuestionImage.sprite.packed && QuestionImage.sprite.texture != null)
        {
            Destroy(QuestionImage.sprite.texture);
        }
        
        QuestionImage.sprite = sprite;
    }

    public void SetClickInteractable(bool status)
    {
        // Despite its name, this changes only the close button; answer buttons are left alone.
        CloseButton.interactable = status;
    }

    public void ResetRound()
    {
        CorrectText.SetActive(false);
        WrongText.SetActive(false);
        TimesUp.SetActive(false);
    }

    public void ShowCorrectText()
    {
        // Turning the object off and on again re-runs its OnEnable logic even if it was already
        // active.
        CorrectText.SetActive(false);
        CorrectText.SetActive(true);
    }

    public void ShowWrongText()
    {
        WrongText.SetActive(false);
        WrongText.SetActive(true);
    }

    public void ShowTimesUp()
    {
        TimesUp.SetActive(false);
        TimesUp.SetActive(true);
    }

    public void ActivateBonusQuestion()
    {
        BonusQuestion.SetActive(true);

        // Hides the bonus banner again 2.2 seconds after it appears.
        Singleton<Timer>.Instance.Add(2.20f, () => {
            BonusQuestion.SetActive(false);
        });
    }
}
