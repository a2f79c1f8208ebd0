/*
 * Moves the main-menu camera along a chain of animator states using one float, _step: its integer
 * part picks the state in animationNames and its fraction is the normalized time passed to
 * Animator.Play on a frozen animator. Vertical drags in DoAction and the MoveForwardAnim coroutine
 * both advance _step through SetAnimationIndex and SetAnimationValue. These persist the position
 * in DataManagement and run CustomArtLogic to switch scene props. ReadSavegame restores the saved
 * position, and _stop caps the forward coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using QuadaTix.Framework;


public class AnimationCam : CamMovement
{
    [SerializeField] List<string> animationNames;
    public static float StopZ = 10;

    readonly float size = 1;
    /// <summary>
    /// ResetStop multiplies this by the state count, so 3 states give a default _stop of 2.9997,
    /// just short of the end.
    /// </summary>
    readonly float stopDefault = .9999f;
    public float Speed = 1;

    Animator _animator;
    float _step;
    float _stop;
    int _animationIndex;
    bool _tutorialStop;
    /// <summary>
    /// SetAnimationValue pins _stop once the camera's z reaches StopZ minus this distance, e.g. 10
    /// - 3 = 7.
    /// </summary>
    readonly float _distanceInfrontOfCam = 3;
    bool _moveForwardIsRunning;

    protected static AnimationCam _instance;
    public static AnimationCam Instance { get { return _instance; } }

    //timeJungleScene
    bool _projectorIsActive;
    bool _parrotIsActive;
    bool _pantherWalkingIsActive;
    bool _pantherWalkingDoHide;
    bool _pantherIsActive;
    bool _CrocodileIsBiting;
    float _pantherDelayTime;

    protected override void Awake()
    {
        _instance = this;
        _animator = GetComponent<Animator>();
        // Speed 0 keeps the animator from advancing on its own, so poses come only from Play with
        // an explicit normalized time.
        _animator.speed = 0;
        base.Awake();
    }

    protected override void Start()
    {
        ResetStop();
        base.Start();
    }

    public void ReadSavegame()
    {
        // The stored index selects the state, and the stored float position overrides it when
        // present; without it the position is the start of the indexed state.
        _animationIndex = Singleton<DataManagement>.Instance.Get(Config.DatakeyAnimCamIndex).PosInt;
        float step = _animationIndex;
        if (Singleton<DataManagement>.Instance.CheckItem(Config.DatakeyAnimCamPos))
            step = Singleton<DataManagement>.Instance.Get(Config.DatakeyAnimCamPos).PosFloat;
        // The tutorial cap is armed only when KeyTutorialStartChallenge02 has no stored item.
        if (!Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialStartChallenge02))
            _tutorialStop = true;

        _step = step;
        SetAnimationValue(step % 1);
        ResetStop();
    }

    protected override void DoAction(Vector2 mousePos)
    {
        if (MonoSingleton<UIManager>.Instance.ActiveEnvironment != GameEnvironment.MainMenu)
            return;

        // Drag distance is divided by clip length over 100: a 20 s clip multiplies it by 5, a 200
        // s clip by 0.5, an unmatched name (length 100) by 1.
        var length = GetLengthOfAnimation(animationNames[_animationIndex]);
        mousePos /= length / 100f;
        mousePos *= Speed;
        _moveForwardIsRunning = false;

        // Example: a 50 px vertical drag, 20 s clip, Speed 1 and 1000 px screen add 250 / 1000 =
        // 0.25 to _step.
        var stepOnScreenHeight = mousePos.y / Screen.height;
        _step += stepOnScreenHeight * size;
        // HighestSetting bounds how far the user may scroll, with at least the first state open;
        // the second clamp keeps (int)_step below animationNames.Count so the index stays in
        // range.
        int max = Mathf.Max(1, MonoSingleton<UserManager>.Instance.currentUser.profile.HighestSetting);
        _step = Mathf.Clamp(_step, 0, max);
        _step = Mathf.Clamp(_step, 0, animationNames.Count - 0.000001f);

        int step = (int)_step;
        if (step != _animationIndex)
            SetAnimationIndex(step);

        _step = ApplyTutorialStop(_step);

        Singleton<DataManagement>.Instance.Set(Config.DatakeyAnimCamPos, _step);

        float step2 = _step % 1;
        SetAnimationValue(step2);
        _moveForwardIsRunning = false;
    }

    float GetLengthOfAnimation(string animName) 
    {
        AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == animName)
                return clips[i].length;
        }

        return 100;
    }

    float ApplyTutorialStop(float step)
    {
        if (!_tutorialStop)
            return step;

        float tempStep = 0.028f;

        // The UI switch runs once: reaching the cap hides one tutorial layer, shows the next,
        // disables camera input via CamConfig and disarms itself.
        if (step >= tempStep)
        {
            step = tempStep;
            MonoSingleton<UIManager>.Instance.Switch(
                Layer.TutorialText06, UIAction.Hide);
            MonoSingleton<UIManager>.Instance.Switch(
                Layer.TutorialStartChallenge01, UIAction.Show);
            CamConfig.SetEnable(false);
            _tutorialStop = false;
        }

        return step;
    }

    public void SetCustomPosition(int index, float step)
    {
        SetAnimationIndex(index);
        SetAnimationValue(step);
        _step = index + step;
    }

    void SetAnimationIndex(int index)
    {
        // Only negatives are corrected; callers must keep the index below animationNames.Count,
        // because animationNames is indexed with it directly.
        if (index < 0)
            index = 0;

        Singleton<DataManagement>.Instance.Set(Config.DatakeyAnimCamIndex, index);
        _animationIndex = index;
    }

    void SetAnimationValue(float step)
    {
        // The check runs before Play, on the camera's current position, and pins _stop at the
        // current _step so a later MoveForwardAnim halts here.
        if (transform.position.z >= StopZ - _distanceInfrontOfCam)
            _stop = _step;
        _animator.Play(animationNames[_animationIndex], 0, step);
        CustomArtLogic(step);
    }

    public void ResetStop()
    {
        _stop = stopDefault * animationNames.Count;
    }

    public void MoveCameraForwardUntilStop(float speed)
    {
        if (_moveForwardIsRunning)
            return;
        StartCoroutine(MoveForwardAnim(speed));
    }

    IEnumerator MoveForwardAnim(float speed)
    {
        yield return new WaitForEndOfFrame();

        _moveForwardIsRunning = true;

        while(_step < _stop && _moveForwardIsRunning)
        {
            // Example: speed 0.5 and a 0.02 s frame add 0.01 to _step; clamping to _stop makes the
            // loop end exactly there.
            _step += speed * Time.deltaTime;
            _step = Mathf.Clamp(_step, 0, _stop);

            var stepRounded = (int)_step;
            if (stepRounded != _animationIndex)
                SetAnimationIndex(stepRounded);

            float step2 = _step % 1;
            SetAnimationValue(step2);
            yield return new WaitForEndOfFrame();
        }

        _moveForwardIsRunning = false;
        yield return null;
    }

    void CustomArtLogic(float step2)
    {
        // State 0 shows the projector for fractions below 0.832 and hides it above; FindInactive
        // is needed to show it again because GameObject.Find skips inactive objects.
        if (_animationIndex == 0)
        {
            var projectorObjPath = "Environment/MainMenu/Container/Ocean/GridProjector";
            var projectorObjActiveTime = 0.832f;
            if (!_projectorIsActive && step2 < projectorObjActiveTime)
            {
                _projectorIsActive = true;
                FindInactive(projectorObjPath).SetActive(true);
            }
            if (_projectorIsActive && step2 > projectorObjActiveTime)
            {
                _projectorIsActive = false;
                GameObject.Find(projectorObjPath).SetActive(false);
            }
        }
        else
            MonoSingleton<BgSound>.Instance.StopMusic();

        if (_animationIndex == 1)
        {
            var pantherWalkPath = "Environment/MainMenu/Container/Jungle/Assets/Animals/PantherMover";
            var timelineActiveTime = 0.0f;
            var timelineHideTime = 0.99f;
            // The walking panther starts only once, since nothing in this class clears its flag; a
            // timer hides it after 10 s unless the UI has left the main menu.
            if (step2 > timelineActiveTime && step2 < timelineHideTime && !_pantherWalkingIsActive)
            {
                _pantherWalkingIsActive = true;
                GameObject.Find(pantherWalkPath).SetActive(true);
                GameObject.Find(pantherWalkPath).GetComponent<Animator>().Play("PantherWalk");
                _pantherDelayTime = Time.time;
                Singleton<Timer>.Instance.Add(10, delegate {
                    if (MonoSingleton<UIManager>.Instance.ActiveEnvironment != GameEnvironment.MainMenu)
                        return;
                    FindInactive(pantherWalkPath).SetActive(false);
                });
            }
            if (_pantherWalkingDoHide)
            {
                _pantherWalkingDoHide = false;
                FindInactive(pantherWalkPath).SetActive(false);
            }

            var pantherPath = "Environment/MainMenu/Container/Jungle/Assets/Animals/Panther";
            var timelineActiveTime1 = 0.02f;
            var timelineHideTime1 = 0.99f;
            if (step2 > timelineActiveTime1 && step2 < timelineHideTime1 && !_pantherIsActive)
            {
                _pantherIsActive = true;
                var delay = 10f;
                // The sitting panther appears no sooner than 10 s after the walking one started:
                // started at 100 s and reached at 104 s, a 6 s timer is used.
                if (Time.time >= _pantherDelayTime + delay)
                {
                    ActivateObject(pantherPath);
                }
                else
                {
                    var newTimer = (_pantherDelayTime + delay) - Time.time;
                    Singleton<Timer>.Instance.Add(newTimer, delegate {
                        ActivateObject(pantherPath);
                    });
                }
            }

            var crocoPath = "Environment/MainMenu/Container/Jungle/Assets/Animals/Crocodile";
            var timelineActiveTime2 = 0.78f;
            var timelineHideTime2 = 0.84f;
            // The bite can repeat, since its timer clears the flag 10 s later.
            if (step2 > timelineActiveTime2 && step2 < timelineHideTime2 && !_CrocodileIsBiting)
            {
                _CrocodileIsBiting = true;
                GameObject.Find(crocoPath).GetComponent<Animator>().Play("Bite");
                GameObject.Find(crocoPath).GetComponent<AudioSource>().Play();
                Singleton<Timer>.Instance.Add(10, delegate {
                    _CrocodileIsBiting = false;
                });
            }
        }

        if (_animationIndex == 2)
        {
            var path = "Environment/MainMenu/Container/Grassland/Animals/Parrots/Parrot1Container";
            var timelineActiveTime = 0.0f;
            var timelineHideTime = 0.05f;
            if (step2 > timelineActiveTime && step2 < timelineHideTime && !_parrotIsActive)
            {
                _parrotIsActive = true;
                GameObject.Find(path).SetActive(true);
            }
        }

        MonoSingleton<BgSound>.Instance.CheckLocalSounds();
    }

    void ActivateObject(string path)
    {
        GameObject.Find(path).SetActive(true);
    }

    /// <summary>
    /// Finds the object at path below its root object, also when it is inactive, which GameObject.Find misses.
    /// </summary>
    GameObject FindInactive(string path)
    {
        // Example: Environment/MainMenu/X splits into root Environment, which GameObject.Find must
        // find active, and child path MainMenu/X.
        var root = path.Substring(0, path.IndexOf('/'));
        return GameObject.Find(root).transform.Find(path.Substring(root.Length + 1)).gameObject;
    }

    void OnDisable()
    {
        // Only a shown walking panther is flagged, and CustomArtLogic hides it on its next call
        // while state 1 is current.
        if (!_pantherWalkingIsActive)
            return;
        _pantherWalkingDoHide = true;
    }
}
