/*
 * Counts down the time for each question and draws it on the timer view. Game and question signals
 * reset, start and stop a single coroutine, and _isRunning keeps a second one from starting. Added
 * time is spread into both the remaining and the maximum seconds. When the time reaches zero, the
 * timer plays the time-up sound and dispatches CancelRoundSignal. Tutorial signals fire once the
 * bar falls below configured percentages.
 */
using System.Collections;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using QuadaTix.Framework;

public class TimerMediator : Mediator
{
	[Inject] public TimerView view { get; set; }
	[Inject] public OpenGameLayerSignal OpenGameLayer { get; set; }
	[Inject] public GameAddTimeSignal AddTime { get; set; }
  	[Inject] public ClickedAnswerSignal ClickedAnswerSignal { get; set; }

	[Inject] public StartQuestionSignal StartQuestionSignal { get; set; }

  	[Inject] public StartGameSignal StartGameSignal { get; set; }
  	[Inject] public StartTimerSignal StartTimerSignal { get; set; }
  	[Inject] public StopGameSignal StopGameSignal { get; set; }
  	[Inject] public StopTimerSignal StopTimerSignal { get; set; }
  	[Inject] public CancelGiveUpSignal CancelGiveUpSignal { get; set; }
  	[Inject] public ResetTimerSignal ResetTimerSignal { get; set; }
  	[Inject] public CancelRoundSignal CancelRoundSignal { get; set; }
	[Inject] public TimerTriggerFiftyFiftyTutorial TimerTriggerFiftyFiftyTutorial { get; set; }
	[Inject] public TimerTriggerTimeTutorial TimerTriggerTimeTutorial { get; set; }

	private Coroutine timerCoroutine;

	private float _maxSeconds;
	private float _seconds;
	/// <summary>
	/// Set when the game layer opens; ResetTimer reads its TimePerQuestion, so this must arrive
	/// before any reset.
	/// </summary>
	private ChallengeConfig _challengeConfig;
	private bool _isRunning;
	private float _toIncreaseTime;
	private float _alreadyIncreasedTime;
	private readonly float _increaseTimePeriod = 1;

	private bool _sound3SecIsPlaying;
	private AudioSource _audioSource;

	public override void OnRegister()
	{
		OpenGameLayer.AddListener(OnOpenGameLayer);
		StartGameSignal.AddListener(StartTimer);
		StartTimerSignal.AddListener(StartTimer);
		StopGameSignal.AddListener(StopTimer);
		StopTimerSignal.AddListener(StopTimer);
		CancelGiveUpSignal.AddListener(StartTimer);
		AddTime.AddListener(IncreaseTime);
		ClickedAnswerSignal.AddListener(OnAnswerClicked);
		StartQuestionSignal.AddListener(OnStartQuestion);
    	ResetTimerSignal.AddListener(ResetTimer);
  	}

  public override void OnRemove()
  {
    OpenGameLayer.RemoveListener(OnOpenGameLayer);
    StartGameSignal.RemoveListener(StartTimer);
    StartTimerSignal.RemoveListener(StartTimer);
    StopGameSignal.RemoveListener(StopTimer);
    StopTimerSignal.RemoveListener(StopTimer);
    CancelGiveUpSignal.RemoveListener(StartTimer);
    AddTime.RemoveListener(IncreaseTime);
	ClickedAnswerSignal.RemoveListener(OnAnswerClicked);
	StartQuestionSignal.RemoveListener(OnStartQuestion);
    ResetTimerSignal.RemoveListener(ResetTimer);
  }

  private void OnAnswerClicked(int obj)
  {
    StopTimer();
  }

  private void OnOpenGameLayer(ChallengeConfig challengeConfig)
  {
    _challengeConfig = challengeConfig;
    ResetTimer();
  }

  private void ResetTimer()
  {
    // Does not stop a running coroutine; the loop continues from the new full time.
    _maxSeconds = _challengeConfig.TimePerQuestion;
    _seconds = _maxSeconds;
  }

  private void StartTimer()
  {
    if (_isRunning)
    {
      return;
    }

    _isRunning = true;
    // Starting again after a stop resumes from the remaining seconds, since only ResetTimer
    // refills them.
    timerCoroutine = StartCoroutine(Timer());
  }

  private void OnStartQuestion()
  {
    ResetTimer();
    view.SetValues(1f, _maxSeconds);
  }

  public void StopTimer()
  {
    if (!_isRunning)
    {
      return;
    }

    _isRunning = false;

    if (timerCoroutine != null)
    {
      StopCoroutine(timerCoroutine);
    }
    StopSound();
  }

  private void IncreaseTime(float seconds)
  {
    // A new call replaces any unfinished increase rather than adding to it.
    _toIncreaseTime = seconds;
    _alreadyIncreasedTime = 0;
  }

  private IEnumerator Timer()
  {
    while(_seconds>0)
    {
        yield return new WaitForEndOfFrame();

        if (_toIncreaseTime > 0)
        {
            // Spreads the increase over about one second of scaled time. Adding 5 s at 60 fps
            // gives about 0.083 s per frame, and the frame that passes 5 is cut back, so exactly 5
            // s are added.
            var timeToAdd = (_toIncreaseTime*Time.deltaTime)*_increaseTimePeriod;

            _alreadyIncreasedTime += timeToAdd;
            
            if (_alreadyIncreasedTime > _toIncreaseTime)
            {
                timeToAdd -= _alreadyIncreasedTime - _toIncreaseTime;
                _toIncreaseTime = 0;
                _alreadyIncreasedTime = 0;
            }
            
            // Raising both values by the same amount keeps _seconds from exceeding _maxSeconds.
            _maxSeconds += timeToAdd;
            _seconds += timeToAdd;
        }

        float fillAmount = _seconds/_maxSeconds;
        // Rounds up, so 4.2 s left shows 5, and the display shows at least 1 until the loop ends.
        float secondsUI = Mathf.Ceil(_seconds);

        view.SetValues(fillAmount, secondsUI);

		// These dispatch on every frame once the bar is at or below the threshold; a threshold of
		// 50 percent fires from 5 s left of 10.
		if (fillAmount <= Config.Instance.Tutorial5050AfterXPercent / 100f)
		{
			TimerTriggerFiftyFiftyTutorial.Dispatch();
		}
			
		if (fillAmount <= Config.Instance.TutorialTimeAfterXPercent / 100f)
		{
			TimerTriggerTimeTutorial.Dispatch();
		}

		StartSound();

		// Counts down in unscaled time, so Time.timeScale changes do not speed up or slow down the
		// countdown.
		_seconds -= Time.unscaledDeltaTime; 

      yield return null;
    }
    SoundManager.Instance.Play("TimeIsUp", SoundManager.SoundType.Soundeffect, false, 1f, 0f, 0f);

    view.SetValues(0f,0f);
    CancelRoundSignal.Dispatch();

    yield return null;
  }

  private void StartSound()
  {
	  if (!_sound3SecIsPlaying && _seconds <= 3f)
	  {
		  // The flag limits the countdown sound to one play per run; StopSound clears it.
		  _sound3SecIsPlaying = true;

		  _audioSource = SoundManager.Instance.Play("3SecondCountdown", SoundManager.SoundType.Soundeffect, false, 1f, 0f, 0f);
	  }
  }

  private void StopSound()
  {
	  if (_audioSource != null)
	  {
		  Destroy(_audioSource.gameObject);
		  _audioSource = null;
	  }

	  _sound3SecIsPlaying = false;
  }
}
