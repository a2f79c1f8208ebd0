/*
 * Draws one challenge point on the world map through four child objects, Locked, Active, Done and
 * Invisible, which the Status setter switches via Show. Awake finds these children, links this
 * point as its next point's previous point and registers itself on its ChallengeConfig. Done
 * points draw a ring of answer markers from the user's stored points. Status transitions are
 * animated by coroutines started on the shared CoroutineManager with fixed delays, and a friend
 * arrow shows one or more users, cycling through them when there are two or more.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.EventSystems;

public class ChallengePointView : BaseView<ChallengePointView>, IPointerClickHandler
{
	/// <summary>
	/// Dispatched from OnPointerClick only while the point is Done or Active.
	/// </summary>
	internal Signal clickChallenge = new Signal();

    public ChallengeConfig ChallengeConfig;

	/// <summary>
	/// Set from the previous point's Awake through SetNextChallengePoint; stays null on the first
	/// point of a chain.
	/// </summary>
	public ChallengePointView PrevChallengePoint { get; set; }
    public ChallengePointView NextChallengePoint;

    internal Renderer Renderer { get; private set; }

	/// <summary>
	/// Set by the mediator when an unlock happens; consumed and cleared when the world map is shown
	/// again.
	/// </summary>
	public bool PlayLockedToActiveOnNextEnvShow { get; set; }

    public bool PlayActiveToDoneOnNextEnvShow { get; set; }

    private Transform _arrowObj;

    private List<User> _friendsList;

    /// <summary>
    /// Index into _friendsList of the friend the arrow currently shows; LoopFriends wraps it back
    /// to 0.
    /// </summary>
    private int _curFriendIndex;

    /// <summary>
    /// Guards against starting a second LoopFriends coroutine; StopMultipleFriends acts only while
    /// it is true.
    /// </summary>
    private bool _isCoroutineRunning = false;

    private Coroutine _loopFriendsCoroutine;

    /// <summary>
    /// RemoveAllFriends creates the friend list itself if it runs before Start.
    /// </summary>
    protected override void Start()
	{
        base.Start();
        _friendsList = new List<User>();
    }

	private ChallengeStatus _status;

	/// <summary>
	/// Setting the same value returns early, so Show is not rerun. If a child object is missing, an
	/// error is logged and Show is skipped, but the new value is still stored.
	/// </summary>
	public ChallengeStatus Status
	{
		get
		{
			return _status;
		}
		set
		{
			if (_status == value)
			{
				return;
			}
			_status = value;
			if (_locked == null || _active == null || _done == null)
			{
				Debug.LogError("At least one GameObject not found!");
				return;
			}
			Show();
		}
	}

    private GameObject _locked;
    private GameObject _active;
    private GameObject _done;
    private GameObject _invisible;

    /// <summary>
    /// Init must fill the child references first, since Hide and any later Status change use them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Init();
        Hide();

        SetNextChallengePoint();

        // Registers this view on its config, so code that holds only the config can reach the
        // view.
        ChallengeConfig.ChallengePointView = this;
    }

    private void Init()
    {
        Renderer = GetComponent<Renderer>();

        // Each of the four children must exist under exactly these names; Find returns null
        // otherwise and the .gameObject access fails.
        _locked = transform.Find("Locked").gameObject;
        _active = transform.Find("Active").gameObject;
        _done = transform.Find("Done").gameObject;
        _invisible = transform.Find("Invisible").gameObject;
    }

    public void OnPointerClick(PointerEventData eventData)
	{
        // Clicks on Locked or Invisible points are ignored.
        if (_status != ChallengeStatus.Done && _status != ChallengeStatus.Active)
        {
            return;
        }
        clickChallenge.Dispatch();
	}

	public override void Show()
	{
        // For Active, the Locked object is switched off only after 0.8 seconds, so it stays in its
        // previous state while the Active object appears.
        if (_status == ChallengeStatus.Active)
        {
            Timer.Instance.Add(0.8f, () =>
            {
                _locked.SetActive(false);
            });
        }
        else
        {
            _locked.SetActive(_status == ChallengeStatus.Locked);
        }

        _active.SetActive(_status == ChallengeStatus.Active);
	    _done.SetActive(_status == ChallengeStatus.Done);
	    _invisible.SetActive(_status == ChallengeStatus.Invisible);
        UpdateMarker();
    }

    public void UpdateMarker()
    {
        if (Status != ChallengeStatus.Done)
        {
            return;
        }

        SpawnMarker();
    }

	/// <summary>
	/// Places one marker per question, evenly rotated. Example: QuestionCount 5 gives 72 degrees
	/// per slice (0, 72, 144, 216, 288), and with 3 points markers 0 to 2 show Correct. Integer
	/// division leaves a gap: 7 questions give 51 degrees each, the last at 306. QuestionCount must
	/// be above zero, since it is the divisor.
	/// </summary>
	private void SpawnMarker()
	{
        int questionCount = ChallengeConfig.QuestionCount;
        
        GameObject markerPrefab = MonoSingleton<Config>.Instance.ChallengePointMarkerPrefab;
        int correctAnswers = GetCorrectAnswers();

        Transform waypointCenterForMarker = _done.transform.Find("Waypoint/WaypointCenter");
        // Old markers are destroyed first, so repeated UpdateMarker calls do not stack rings.
        DestroyChildren(waypointCenterForMarker);

        int sliceRotation = 360 / questionCount;
		for (int i = 0; i < questionCount; i++)
        {

            var spawnedMarker = SpawnPrefab(markerPrefab, waypointCenterForMarker);

            int rotation = sliceRotation * i;
            spawnedMarker.transform.Rotate(Vector3.up, rotation);
	        // Markers past the correct count keep the prefab's own Correct and Wrong state.
	        if (i < correctAnswers)
	        {
                spawnedMarker.transform.Find("Correct").gameObject.SetActive(true);
                spawnedMarker.transform.Find("Wrong").gameObject.SetActive(false);
	        }
		}
	}
   
	/// <summary>
	/// Reads the current user through the UserManager singleton; with no stored record it counts 0
	/// correct answers.
	/// </summary>
	private int GetCorrectAnswers()
	{
	    int challengeId = ChallengeConfig.ChallengeID;
        Challenge challenge = MonoSingleton<UserManager>.Instance.currentUser.challenges.GetChallenge(challengeId);
        if (challenge == null)
	    {
	        return 0;
	    }
	    return challenge.Points;
	}

    private void SetNextChallengePoint()
    {
        if (NextChallengePoint == null)
        {
            return;
        }
        NextChallengePoint.PrevChallengePoint = this;
    }

	public void PlayAnimationActive()
	{
        // The Active state is played 0.1 seconds later, through the Timer.
        Timer.Instance.Add(0.1f, () =>
        {
            _active.GetComponent<Animator>().Play("Active");
        });
    }

	public void PlayAnimationActiveToDone()
	{
        MonoSingleton<CoroutineManager>.Instance.StartCoroutine(PlayAnimationActiveToDoneAnim());
		
	}

	/// <summary>
	/// Waits 1 second, then sets Done, which runs Show and redraws the markers, and plays the Done
	/// animation.
	/// </summary>
	private IEnumerator PlayAnimationActiveToDoneAnim()
	{
		yield return new WaitForSeconds(1f);
		Status = ChallengeStatus.Done;
        _done.GetComponent<Animator>().Play("Done");
		yield return null;
	}

    public void PlayAnimationLockedToActive()
    {
        MonoSingleton<CoroutineManager>.Instance.StartCoroutine(PlayAnimationLockedToActiveAnim());
    }

    /// <summary>
    /// Total run is about 3 seconds: camera stop, 2 s wait, Active status with the LockedToActive
    /// animation, then after 1 s an Invisible next point is revealed as Locked.
    /// </summary>
    private IEnumerator PlayAnimationLockedToActiveAnim()
    {
        SetCamStop();
        yield return new WaitForSeconds(2f);
        Status = ChallengeStatus.Active;
        _active.GetComponent<Animator>().Play("LockedToActive");
        yield return new WaitForSeconds(1f);

        if (NextChallengePoint != null && NextChallengePoint.Status == ChallengeStatus.Invisible)
        {
            NextChallengePoint.Status = ChallengeStatus.Locked;
        }

        yield return null;
    }

    public void SetCamStop()
    {
        // AnimationCam.StopZ is static, so only the last point to call this sets the camera stop.
        AnimationCam.StopZ = transform.position.z;
    }

    /// <summary>
    /// The arrow object is only hidden and kept, so SpawnFriend can reuse it.
    /// </summary>
    public void RemoveAllFriends()
    {
        if (_friendsList == null)
        {
            _friendsList = new List<User>();
        }
        _friendsList.Clear();
        _curFriendIndex = 0;
        StopMultipleFriends();

        if (_arrowObj != null)
        {
            _arrowObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The arrow is created once and parented under this point. Only the first friend is drawn at
    /// once; later ones appear through LoopFriends.
    /// </summary>
    public void SpawnFriend(User user)
    {
        if (_arrowObj == null)
        {
            var arrowPrefab = MonoSingleton<Config>.Instance.FriendArrowPrefab;
            _arrowObj = SpawnPrefab(arrowPrefab, transform).transform;
        }

        _friendsList.Add(user);
        if (_friendsList.Count == 1)
        {
            SetFriendNameAndImg(user);
        }
        _curFriendIndex = 0;

        _arrowObj.gameObject.SetActive(true);
        StartMultipleFriends();
    }

    public void StartMultipleFriends()
    {
        // Cycling needs at least two friends, and only one loop may run at a time.
        if (_friendsList.Count < 2 || _isCoroutineRunning)
            return;

        _loopFriendsCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(LoopFriends());
        _isCoroutineRunning = true;
    }

    public void StopMultipleFriends()
    {
        if (!_isCoroutineRunning)
            return;

        MonoSingleton<CoroutineManager>.Instance.StopCoroutine(_loopFriendsCoroutine);
        _isCoroutineRunning = false;
    }

    /// <summary>
    /// Each round waits the configured time, plays the switch animation, and after 0.25 s advances
    /// the index, wrapping (3 friends: 0, 1, 2, 0). The loop ends once fewer than two friends
    /// remain.
    /// </summary>
    IEnumerator LoopFriends()
    {
        while (_friendsList.Count >= 2)
        {
            yield return new WaitForSeconds(MonoSingleton<Config>.Instance.FriendArrowSwitchTiming);
            _arrowObj.GetComponent<Animator>().Play("ChangeFriendArrow");
            yield return new WaitForSeconds(0.25f);

            _curFriendIndex++;
            if (_curFriendIndex >= _friendsList.Count)
                _curFriendIndex = 0;

            User user = _friendsList[_curFriendIndex];
            SetFriendNameAndImg(user);
        }
        StopMultipleFriends();
        _isCoroutineRunning = false;
        yield return 0;
    }

    private void SetFriendNameAndImg(User user)
    {
        Sprite sprite = user.profile.Avatar.GetSprite();

        // For the "facebook" avatar type, the picture comes from the friend manager by Facebook ID
        // instead.
        if (user.profile.Avatar.Get() == "facebook")
        {
            long fbId = user.GetFacebookId();
            sprite = MonoSingletonView<UserFriendManager>.Instance.GetAvatar(fbId);
        }

        // With no sprite, neither the picture nor the name is updated.
        if (sprite == null)
            return;

        // Scale keeps the on-screen width fixed: a 256-pixel-wide sprite gets 0.35, and a
        // 512-pixel one gets 0.175.
        float scale = (0.35f / sprite.rect.width) * 256f;
        _arrowObj.Find("Picture").transform.localScale = Vector3.one * scale;
        _arrowObj.Find("Picture").GetComponent<SpriteRenderer>().sprite = sprite;

        var name = user.getDisplayName();
        _arrowObj.Find("Name").GetComponent<TextMesh>().text = name;
    }
}
