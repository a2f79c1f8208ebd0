/*
 * Static build and backend settings: the build target, the languages, REST endpoint paths, and AWS
 * settings for identity, push notifications and DynamoDB tables. Most values are plain static
 * fields. The base URIs and table names, however, are properties computed on every read from
 * Config.Instance.ServerEnvironment, so they follow the environment chosen on the scene object and
 * need that singleton to be reachable when read. Endpoint paths are relative and are joined onto a
 * base URI.
 */
using System.Collections.Generic;
using Amazon;
using QuadaTix.Framework;
using UnityEngine;

public class GeneralConfig {
    public static string VERSION = "1.0";

    /// <summary>
    /// Explicit numbers keep each target's value fixed even if members are reordered.
    /// </summary>
    public enum BUILD_TYPE {
        STANDALONE      = 0,
        IOS             = 1,
        ANDROID         = 2,
        STEAM           = 3,
        MACAPPSTORE     = 4,
        AMAZON_MOBILE   = 5
    }

    /// <summary>
    /// Set to ANDROID here, and nothing in this file changes it.
    /// </summary>
    public static BUILD_TYPE buildType = BUILD_TYPE.ANDROID;

    public static bool  DISABLE_AUTO_LOGIN = false;
    public static SystemLanguage                DEFAULT_LANGUAGE = SystemLanguage.English;
    /// <summary>
    /// Each entry pairs a Unity SystemLanguage with a locale code and a text key; English comes
    /// first and is also the default.
    /// </summary>
    public static List<DataLanguage>            AVAILABLE_LANGUAGES = new List<DataLanguage> {
        new DataLanguage(SystemLanguage.English, "en_EN", "config_language_english"),
        new DataLanguage(SystemLanguage.German, "de_DE", "config_language_german")
    };

    public static string HEYZAP_PUBLISHER_ID = string.Empty;
    /// <summary>
    /// The server's address, ending in a slash; when set it overrides both hosts below.
    /// </summary>
    public static string REST_SERVER_URI = string.Empty;
    /// <summary>
    /// Where Facebook profile pictures are loaded from, ending in a slash.
    /// </summary>
    public static string FACEBOOK_GRAPH_URI = "https://graph.facebook.com/";
    /// <summary>
    /// Precedence: a non-empty REST_SERVER_URI wins; otherwise the Development environment gives
    /// the development host and every other environment gives the production host. For example,
    /// with REST_SERVER_URI empty and ServerEnvironment set to Development, REST_BASE_URI +
    /// REST_URI_ACCOUNT_REFRESH is the development base followed by accounts/refresh.
    /// </summary>
    public static string REST_BASE_URI
    {
        get
        {
            if (!string.IsNullOrEmpty(REST_SERVER_URI)) return REST_SERVER_URI;
            if (Config.Instance.ServerEnvironment == ServerEnvironment.Development) return "http://quiz-api-dev.example/v1/";
            return "https://quiz-api.example/v1/";
        }
    }

    /// <summary>
    /// Same selection as REST_BASE_URI, returning the same three values.
    /// </summary>
    public static string REST_BASE_URI_SECURE
    {
        get
        {
            if (!string.IsNullOrEmpty(REST_SERVER_URI)) return REST_SERVER_URI;
            if (Config.Instance.ServerEnvironment == ServerEnvironment.Development) return "http://quiz-api-dev.example/v1/";
            return "https://quiz-api.example/v1/";
        }
    }

    /// <summary>
    /// Relative paths with no leading slash, so they join directly onto a base URI that ends in a
    /// slash.
    /// </summary>
    public static string    REST_URI_ACCOUNT_CREATE_EMAIL                = "accounts/create/email";

    public static string    REST_URI_ACCOUNT_LOGIN_FB                    = "accounts/login/FB";
    public static string    REST_URI_ACCOUNT_LOGIN_EMAIL                = "accounts/login/email";
    public static string    REST_URI_ACCOUNT_PW_RECOVERY                = "accounts/login/pwrecovery";
    public static string    REST_URI_ACCOUNT_ACCOCIATE_FB                = "accounts/login/associate/FB";

    public static string    REST_URI_ACCOUNT_INAPP_GET                    = "accounts/inapp/get";

    public static string    REST_URI_ACCOUNT_FRIEND_ADD                    = "accounts/friend/add";
    public static string    REST_URI_ACCOUNT_FRIEND_REMOVE                = "accounts/friend/remove";
    public static string    REST_URI_ACCOUNT_FRIEND_GET                    = "accounts/friend/get";

    public static string    REST_URI_ACCOUNT_SEARCH_NICKNAME            = "accounts/search/nickname";
    public static string    REST_URI_ACCOUNT_REFRESH                    = "accounts/refresh";
    public static string    REST_URI_ACCOUNT_UPDATE                        = "accounts/update";
    public static string    REST_URI_ACCOUNT_VOUCHER_REDEEM                = "accounts/voucher/redeem";

    public static string    REST_URI_ACCOUNT_PUSH                        = "accounts/push";
    public static string    REST_URI_ACCOUNT_PUSH_LOGOUT                = "accounts/pushlogout";

    public static string    REST_URI_APP_CONFIG                            = "app/config";

    public static string    REST_URI_GAME_NEW                            = "game/start/new";
    public static string    REST_URI_QUESTIONS_GET                      = "questions/get";

    public static string    REST_URI_SPGAME_END                            = "spgame/end";

    public static string    REST_URI_GAME_DEFY_ACCEPT                    = "game/start/defy/accept";
    public static string    REST_URI_GAME_DEFY_DECLINE                    = "game/start/defy/decline";

    public static string    REST_URI_GAME_SELECT_FAVORITE_CATEGORY        = "game/play/selectFavoriteCategory";
    public static string    REST_URI_GAME_ANSWER_QUESTIONS                = "game/play/answerQuestions";

    public static string    REST_URI_GAME_FINISH                        = "game/end/finish";
    public static string    REST_URI_GAME_GIVE_UP                        = "game/end/giveUp";

    public static string    REST_URI_GAME_GET                            = "game/get";

    public static string    REST_URI_LEADERBOARD_TOP                     = "leaderboard/top";
    public static string     REST_URI_LEADERBOARD_RANGE                   = "leaderboard/range";

    
    /// <summary>
    /// Every AWS client configured here uses the EU West 1 region.
    /// </summary>
    public static RegionEndpoint    COGNITO_ENDPOINT                     = RegionEndpoint.EUWest1;
    /// <summary>
    /// A property rather than a field, so it cannot be reassigned at runtime.
    /// </summary>
    public static string            COGNITO_IDENTITY_POOL_ID             { 
                                    get { return "<COGNITO_IDENTITY_POOL_ID>"; }
                                                                        }

    public static string            COGNITO_PROVIDER_FACEBOOK            = "graph.facebook.com";
    public static string            COGNITO_PROVIDER_QUIZENGINE          = "com.zenvevik.quizengine";

    /// <summary>
    /// Read-only properties that return fixed platform application identifiers.
    /// </summary>
    public static string            SNS_IOS_ARN                          { get { return "<SNS_IOS_PLATFORM_APPLICATION_ARN>"; } }
    public static string            SNS_ANDROID_ARN                      { get { return "<SNS_ANDROID_PLATFORM_APPLICATION_ARN>"; } }
    public static string            SNS_GOOGLE_CONSOLE_PROJECT_ID        { get { return string.Empty; } }
    public static RegionEndpoint    SNS_ENDPOINT                         = RegionEndpoint.EUWest1;
	
	public static RegionEndpoint    DYNAMO_ENDPOINT                         = RegionEndpoint.EUWest1;
    public static string            DYNAMO_TABLE_QE_USER				{ get { return getTableName("qe_user"); } }
    public static string            DYNAMO_TABLE_QE_GAME_CREATED        { get { return getTableName("qe_game_created"); } }
    public static string            DYNAMO_TABLE_QE_GAME_PENDING        { get { return getTableName("qe_game_pending"); } }
    public static string            DYNAMO_TABLE_QE_GAME_PROGRESS       { get { return getTableName("qe_game_progress"); } }
    public static string            DYNAMO_TABLE_QE_GAME_FINISHED       { get { return getTableName("qe_game_finished"); } }
    
    /// <summary>
    /// Prepends "dev_" in the Development environment and "prod_" in every other one; for example,
    /// DYNAMO_TABLE_QE_GAME_PENDING becomes prod_qe_game_pending in production. The name is
    /// computed on each read, so a change of environment takes effect on the next access.
    /// </summary>
    private static string getTableName(string tableName)
    {
        // Development builds use their own tables, as their REST calls go to the development server.
        return (Config.Instance.ServerEnvironment == ServerEnvironment.Development ? "dev_" : "prod_") + tableName;
    }
    
}
