/*
 * Central scene singleton for game tuning and lookup tables. Static strings act as keys and paths
 * that are usable without an instance, while the serialized fields are filled in the Unity
 * inspector and read through Config.Instance. The lookup methods scan the inspector lists in order
 * and return the first matching entry, so list order decides which of two duplicates wins.
 * GeneralConfig reads the server environment and IAPConfig reads the pack sizes through
 * Config.Instance, so this object has to be reachable before those are queried.
 */
using System;
using System.Collections.Generic;
using Amazon;
using QuadaTix.Framework;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// MonoSingleton supplies Instance; values saved on the scene object replace the field initialisers
/// below.
/// </summary>
public class Config : MonoSingleton<Config> {
    
    public static string IOS_ITUNES_APP_ID = "<IOS_APP_ID>";
    public static string QuestionImagePath = "https://s3-eu-west-1.amazonaws.com/bbcquiz/images/";
    public static string ImagesJsonFile = "images.json";

    public static string KeyLoginEmail                  = "AUTH_MAIL_MAIL";
    public static string KeyLoginPassword               = "AUTH_MAIL_PASSWORD";
    public static string KeyHasAcceptedPrivacyPolicy    = "HasAcceptedPrivacyPolicy";
    public static string KeyIsRegistered                = "IsRegistered";

    public static string DatakeyQuestionImages          = "QuestionImages";
    public static string DatakeyLibraryImages           = "LibraryImages";
    public static string DatakeyAnimCamPos              = "AnimationCameraTimelinePosition";
    public static string DatakeyAnimCamIndex            = "AnimationCameraTimelineIndex";
    
    //Tutorials
    public static string KeyTutorial5050Joker = "Tutorial5050Joker";
    public static string KeyTutorialTimeJoker = "TutorialTimeJoker";

    public static string KeyTutorialChallenge01 = "TutorialChallenge01";
    public static string KeyTutorialStartChallenge02 = "TutorialStartChallenge02";
    public static string KeyTutorialNameInput = "TutorialNameInput";
    public static string KeyTutorialProfileSelection = "TutorialProfileSelection";

    public static string KeyTutorialWonNormal = "TutorialWonNormal";
    public static string KeyTutorialWonPerfect = "TutorialWonPerfect";
    public static string KeyTutorialLost = "TutorialLost";

    public static string KeyTutorialNoEnergy = "TutorialNoEnergy";
    public static string KeyTutorialClearChallenge = "TutorialClearChallenge";

    public static string KeyTutorialPhotoAlbums = "TutorialPhotoAlbums";
    public static string KeyTutorialKnowledgePass = "TutorialKnowledgePass";
    public static string KeyTutorialCustomizing = "TutorialCustomizing";

    public static string KeyTutorialPhotos = "TutorialPhotos";
    public static string KeyTutorialPhotoShare = "TutorialPhotoShare";

    public static string KeyTutorialLifelines = "TutorialLifelines";
    
    //Variables
    public Vector2i              BaseScreenSize;

    public Color                 ColorGreen;
    public Color                 ColorRed;
    public Color                 ColorBlue;
    
    /// <summary>
    /// Read by GeneralConfig to choose development or production hosts and the dev_ or prod_ table
    /// prefixes.
    /// </summary>
    public ServerEnvironment    ServerEnvironment;
    
    [Header("Currencies")]
    public List<ResourceEntry>  DefaultResources;
    
    [Header("ChallengeConfigs")]
    public ChallengeConfig      MultiplayerChallengeConfig;
    /// <summary>
    /// May contain empty slots; GetChallengeConfig logs and skips them.
    /// </summary>
    public List<ChallengeConfig> AllChallengeConfigs;

    [Header("Resources")]
    public List<ResourceConfig> ListOfAllResources;
    
    // --- Runtime ---
    public ChallengePointView   CurrentChallengePoint   { get; set; }

    [Header("ChallengePoints")]
    public ChallengePointView   StartChallengePoint;
    
    public List<SettingEntry>   Settings;

    [Header("Profile")] 
    public List<Sprite>         ProfileAvatars;
    public List<Sprite>         ProfileBanners;
    public List<Sprite>         Achievements;
    public Sprite               UnknownSprite;

    [Header("Rewards")]
    public List<RewardConfig>       RewardConfigs;
    /// <summary>
    /// Chest layouts as lists of slots, where each slot is a list of weighted rewards.
    /// </summary>
    public List<ChestSlotConfig>    BronzeChest;
    public List<ChestSlotConfig>    GoldChest;
    public List<ChestSlotConfig>    MultiplayerChest;
    public List<ChestSlotConfig>    FriendChest;
    
    [Header("General")]
    public List<Language>       Languages;
    
    [Header("ResourceBar")]
    public List<ResourceType>   MainMenuResources;

	[Header("Prefabs")]
    public GameObject           ChallengePointMarkerPrefab;
    public GameObject           FriendArrowPrefab;
    
    [Header("IAP (* Check Serverside, too!)")]
    public int                  EnergypackAmount;
    public int                  LifelinepackAmount;
    public int                  NoAdsEnergyAmount;
    public int                  NoAdsLifelineAmount;
    
    [Header("Ads Settings")]
    public int                  InterstitialWonMin;
    public int                  InterstitialWonMax;
    public int                  InterstitialLostMin;
    public int                  InterstitialLostMax;
    public int                  InterstitialPerfectMin;
    public int                  InterstitialPerfectMax;
    
    [Header("Player")]
    public float                LevelUpMultiplier = 1.5f;
    public int                  DefaultMaxSlots = 10;
    
    [Header("UI Timings")]
    [Tooltip("StartGame-Layer -> Show Game-Layer X Seconds after showing StartGame-Layer")]
    public float                EnableGameAfter = 2.5f;
    
    [Tooltip("StartGame-Layer -> Load Questions, Answers, etc (in Game-Layer) X Seconds showing StartGame-Layer")]
    public float                StartGameContentGameAfter = 3.5f;
    
    [Tooltip("StartGame-Layer -> Hide StartGame-Layer X Seconds after showing it")]
    public float                StartGameFadeOutAfter = 3.5f;
    
    [Tooltip("StartGame-Layer -> X Seconds after Loading of Questions starts the timer and answers are clickable")]
    public float                GameStartDelay = 3.5f;

    [Tooltip("FriendArrow on ChallengePoint -> if multiple Users")]
    public float                FriendArrowSwitchTiming = 4f;
    
    [Tooltip("Time after answering the question to fade out")]
    public float                GameFadeOutDelay = 4f;

    /// <summary>
    /// Whole-percent values stored as floats, e.g. 20 rather than 0.2.
    /// </summary>
    public float                TutorialTimeAfterXPercent = 20;
    public float                Tutorial5050AfterXPercent = 50;

    [Header("Internal")]
    public int                  FirstGamestartRegisterTries = 3;
    public int                  NicknameMaxChars = 15;

    public int                  FreeGameMinutes = 1;
    public int                  FreeJokerMinutes = 1;
    
    /// <summary>
    /// HideInInspector only hides the field; it stays serialized, so a value already saved on the
    /// scene object replaces this initialiser.
    /// </summary>
    [HideInInspector]
    public string LeaderboardIDAndroid = "<ANDROID_LEADERBOARD_ID>";
    [HideInInspector]
    public string LeaderboardIDIOS = "playerlevel";





    /// <summary>
    /// Linear scan returning the first config whose ResourceType matches; a missing type logs an
    /// error and yields null, so callers must handle null.
    /// </summary>
    public ResourceConfig GetResourceConfig(ResourceType resourceType)
    {
        for (int i = 0; i < ListOfAllResources.Count; i++) {
            if (ListOfAllResources[i].ResourceType == resourceType) {
                return ListOfAllResources[i];
            }
        }

        Debug.LogError("Missing ResourceConfig for ResourceType=" + resourceType);
        return null;
    }

    public ChallengeConfig GetChallengeConfig(int id)
    {
        // Empty list slots are logged and skipped rather than ending the search, so one empty
        // inspector slot does not hide the configs after it.
        foreach (var c in AllChallengeConfigs)
        {
            if (c == null)
            {
                Debug.LogError("Config -> AllChallengeConfigs has null-Value");
                continue;
            }
            
            if (c.ChallengeID == id)
                return c;
        }
        // Unlike GetResourceConfig, a missing id returns null without logging anything.
        return null;
    }

    /// <summary>
    /// Matches sprite asset names exactly against fileName and returns the first hit, or null when
    /// no name matches.
    /// </summary>
    public Sprite GetProfileAvatar(string fileName) {
		for (int i = 0; i < ProfileAvatars.Count; i++) {
            Sprite sp = ProfileAvatars [i];

			if (sp.name == fileName) {
				return sp;
			}
		}

		return null;

	}
}
