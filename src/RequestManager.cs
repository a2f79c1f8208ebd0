/*
 * Wraps game server tasks for the UI. Each method builds a task and attaches success handlers that
 * push results into CurrentGameModel and UserManager, then either executes the task or returns it
 * for the caller to execute. The current game lives in CurrentGameModel; setCurrentGame also
 * raises onUpdateCurrentGame with its updated flag, which RefreshCurrentGame and
 * GiveUpMultiplayerGame set to true and other callers to false. The current game is cleared on
 * AuthManager's onAuthLogout, subscribed in Start and unsubscribed in OnDestroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using QuadaTix.Framework;

public class RequestManager : MonoSingleton<RequestManager>
{
    public event Action<bool> onUpdateCurrentGame;

    /// <summary>
    /// Nothing is stored here; reads and writes go straight to CurrentGameModel, so a game set
    /// there by other code is seen too.
    /// </summary>
    public Game currentGame
    {
        get { return CurrentGameModel.Instance.GetGame(); }
        set { CurrentGameModel.Instance.SetGame(value);}
    }
    
    public Category categoryBonus;
 
    public System.Collections.Generic.List<Category> categories = new System.Collections.Generic.List<Category>();

    public void Start()
    {
        AuthManager.Instance.onAuthLogout += onAuthLogout;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // A NullReferenceException while unsubscribing is swallowed, so teardown ends without
        // throwing.
        try
        {
            AuthManager.Instance.onAuthLogout -= onAuthLogout;
        }
        catch (NullReferenceException)
        {
        }
    }

    private void onAuthLogout()
    {
        // Writes the property directly, so onUpdateCurrentGame is not raised on logout.
        this.currentGame = null;
    }

    public void setCurrentGame(Game game, bool updated)
    {
        currentGame = game;
        if (onUpdateCurrentGame != null)
        {
            onUpdateCurrentGame(updated);
        }
    }

    public void Versus(MultiplayerGame game)
    {
        this.setCurrentGame(game, false);

        if (game.GetUserState(UserManager.myId()) != GameUserState.YourTurn)
        {
            return;
        }
        
        
    }

    /// <summary>
    /// Linear search by getId(); returns a new Category rather than null when no id matches.
    /// </summary>
    public Category GetCategory(int id)
    {
        foreach (Category cat in categories)
        {
            if (cat.getId() == id)
            {
                return cat;
            }
        }

        return new Category();
    }
    
    /// <summary>
    /// Returns null without a current game. Otherwise it runs silently and, on success, makes the
    /// first returned game current and raises the update event with true.
    /// </summary>
    public TaskGameGet RefreshCurrentGame()
    {
        if (currentGame == null)
            return null;

        TaskGameGet task = new TaskGameGet(UserManager.Instance.currentUser, currentGame);
        task.Silent = true;

        task.onTaskSucceeded += t => { setCurrentGame(task.getFirstGame(), true); };

        task.execute();

        return task;
    }

    /// <summary>
    /// Returned unexecuted. On success the server's game becomes current with the multiplayer
    /// challenge config, and the returned user replaces the current one.
    /// </summary>
    public TaskGameNewGame NewMultiplayerGame(string opponentID = "")
    {
        TaskGameNewGame task = new TaskGameNewGame(opponentID);
        task.onTaskSucceeded += t =>
        {
            MultiplayerGame game = task.request.game;
            currentGame = game;
            game.ChallengeConfig = Config.Instance.MultiplayerChallengeConfig;
            UserManager.Instance.setCurrentUser(task.request.user);
            Analytics.Instance.GameplayEvent("StartRandomMatch");
        };

        return task;
    }

    /// <summary>
    /// Sends the ServerID of the current user's profile language. Returned unexecuted. On success
    /// it builds a SingleplayerGame from the "questions" list in order, replaces the user's profile
    /// with the returned one, and names user2 and sets its avatar from "opponent".
    /// </summary>
    public TaskQuestionsGet QuestionsGet(ChallengeConfig challengeConfig, bool freeGame)
    {
        string userLanguage = UserManager.Instance.currentUser.profile.GetLanguage();
        int userLanguageId = Language.GetLanguage(userLanguage).ServerID;

        TaskQuestionsGet task = new TaskQuestionsGet(
            (int)challengeConfig.World,
            challengeConfig.GetTopicIds(),
            challengeConfig.QuestionCount,
            userLanguageId,
            challengeConfig.ChallengeID,
            challengeConfig.Difficulty,
            freeGame
        );
        task.onTaskSucceeded += t =>
        {
            SingleplayerGame game = new SingleplayerGame(RulesetType.StandardRuleset);

            var list = (task.request.dataJSON as Dictionary<string, object>).getList("questions");
            for (int i = 0; i < list.Count; ++i)
            {
                Question question = Question.create(list[i] as Dictionary<string, object>);
                game.Questions.Add(question);
            }

            // Stored in CurrentGameModel directly, so onUpdateCurrentGame is not raised; the
            // config is applied and Init called after the game is current.
            CurrentGameModel.Instance.SetGame(game);
            game.ChallengeConfig = challengeConfig;
            game.Init();

            Dictionary<string, object> userJson = (task.request.dataJSON as Dictionary<string, object>).getDictionary("user");
            Dictionary<string, object> userProfileJson = userJson["profile"] as Dictionary<string, object>;
            UserProfile userProfile = DataObject.create<UserProfile>(userProfileJson);

            User user = UserManager.Instance.currentUser;
            user.profile = userProfile;
            user.profile.Init(user);

            Dictionary<string, object> opponentJson = (task.request.dataJSON as Dictionary<string, object>).getDictionary("opponent");
            var opponentNickname = opponentJson["name"] as string;
            var opponentPicture = opponentJson["image"] as string;

            game.user2.setNickname(opponentNickname);
            game.user2.profile.Init(game.user2);
            game.user2.profile.Avatar.Set(opponentPicture, UserManager.Instance.currentUser.profile.Avatar.Get());
        };

        return task;
    }

    /// <summary>
    /// Returned unexecuted. On success the accepted game becomes current with the multiplayer
    /// config, and the returned user replaces the current one.
    /// </summary>
    public TaskGameDefyAccept DefyMultiplayerAccept(string gameID)
    {
        TaskGameDefyAccept task = new TaskGameDefyAccept(gameID);
        task.onTaskSucceeded += t =>
        {
            MultiplayerGame game = task.request.game;
            currentGame = game;
            game.ChallengeConfig = Config.Instance.MultiplayerChallengeConfig;
            UserManager.Instance.setCurrentUser(task.request.user);
            Analytics.Instance.GameplayEvent("AcceptAndStartMultiplayerDefy");
        };

        return task;
    }

    /// <summary>
    /// Returned unexecuted; on success UserManager drops the declined game by the task's gameID.
    /// </summary>
    public TaskGameDefyDecline DefyMultiplayerDecline(string gameID)
    {
        TaskGameDefyDecline task = new TaskGameDefyDecline(gameID);
        task.onTaskSucceeded += t =>
        {
            UserManager.Instance.defyDecline(task.gameID);
            Analytics.Instance.GameplayEvent("DeclineDefy");
        };

        return task;
    }

    /// <summary>
    /// Needs a current game, read when called. On failure the result and category layers are
    /// hidden, the multiplayer layer is shown, and the game held by CurrentGameModel is removed
    /// from the user's list before the list update fires.
    /// </summary>
    public TaskGameSelectFavoriteCategory SelectFavoriteCategory(int idFavouriteCategory)
    {
        string gameId = currentGame.getId();
        TaskGameSelectFavoriteCategory task = new TaskGameSelectFavoriteCategory(gameId, idFavouriteCategory);
        task.onTaskSucceeded += t =>
        {
            //nothing else to do for now
        };
        task.onTaskFailed += (t, err) =>
        {
            UIManager.Instance.Switch(Layer.SpGameResult, UIAction.Hide, 0);
            UIManager.Instance.Switch(Layer.FavouriteCategory, UIAction.Hide, 0);
            UIManager.Instance.Switch(Layer.Multiplayer, UIAction.Show, 0);

            Game game = CurrentGameModel.Instance.GetGame();
            UserManager.Instance.removeGame(game);
            UserManager.Instance.FireUpdateGamelist();
        };
        return task;
    }

    /// <summary>
    /// Reads currentGame and serializes the user's currency when called. On failure it does the
    /// same screen switch and game removal as SelectFavoriteCategory.
    /// </summary>
    public TaskGameAnswerQuestions AnswerQuestions(Dictionary<int, int> answers, int jokerGamblingIdQuestion)
    {
        string jsonCurrency = UserManager.Instance.currentUser.currency.ToJson();

        string gameId = currentGame.getId();
        TaskGameAnswerQuestions task = new TaskGameAnswerQuestions(gameId, answers, jokerGamblingIdQuestion, jsonCurrency);
        task.onTaskSucceeded += t =>
        {
            //nothing else to do for now
        };
        task.onTaskFailed += (t, err) =>
        {
            GoBackToMultiplayerUi();

            Game game = CurrentGameModel.Instance.GetGame();
            UserManager.Instance.removeGame(game);
            UserManager.Instance.FireUpdateGamelist();
        };

        return task;
    }

    /// <summary>
    /// Makes game current first, with the update event set to false, then finishes it silently at
    /// once. On failure the passed game, not whatever is current by then, is removed.
    /// </summary>
    public TaskGameFinish FinishMultiplayerGame(Game game)
    {
        setCurrentGame(game, false);

        //FinishMultiplayerGame
        TaskGameFinish task = new TaskGameFinish(currentGame.getId());
        task.onTaskSucceeded += t => {};
        task.onTaskFailed += (t, err) =>
        {
            GoBackToMultiplayerUi();
            UserManager.Instance.removeGame(game);
            UserManager.Instance.FireUpdateGamelist();
        };
        task.Silent = true;
        task.execute();

        return task;
    }

    private static void GoBackToMultiplayerUi()
    {
        UIManager.Instance.Switch(Layer.SpGameResult, UIAction.Hide, 0);
        UIManager.Instance.Switch(Layer.FavouriteCategory, UIAction.Hide, 0);
        UIManager.Instance.Switch(Layer.Multiplayer, UIAction.Show, 0);
    }

    /// <summary>
    /// Returned unexecuted. On success both the user and the game are replaced from the response,
    /// and the update event fires with true.
    /// </summary>
    public TaskGameGiveUp GiveUpMultiplayerGame(Game game)
    {
        TaskGameGiveUp task = new TaskGameGiveUp(game.getId());
        task.onTaskSucceeded += t =>
        {
            UserManager.Instance.setCurrentUser(task.request.user);
            setCurrentGame(task.request.game, true);
        };

        return task;
    }

    /// <summary>
    /// Executes at once; the current user is replaced only when the returned user has a non-empty
    /// nickname.
    /// </summary>
    public TaskAccountUpdate AccountUpdate(Dictionary<string, string> data, bool silent)
    {
        TaskAccountUpdate task = new TaskAccountUpdate(data);
        task.onTaskSucceeded += t =>
        {
            if (!string.IsNullOrEmpty(task.request.user.getNickname()))
            {
                UserManager.Instance.setCurrentUser(task.request.user);
            }
        };
        task.Silent = silent;
        task.execute();
        return task;
    }

    public TaskSpgameEnd EndSpGame(Dictionary<string, string> data, int challengeId, bool freeGame)
    {
        var task = new TaskSpgameEnd(data, challengeId, freeGame);
        task.Silent = true;
        task.execute();
        return task;
    }

    /// <summary>
    /// Executes at once; on success stores the returned defies and games in UserManager.
    /// </summary>
    public TaskGameGet GetGames()
    {
        TaskGameGet task = new TaskGameGet(UserManager.Instance.currentUser);
        task.onTaskSucceeded += t =>
        {
            UserManager.Instance.setDefiedGames(task.request.defies);
            UserManager.Instance.setCurrentGames(task.request.games);
        };
        task.execute();
        return task;
    }

    /// <summary>
    /// Executes at once; nothing from the response is applied here.
    /// </summary>
    public TaskAccountRefresh refresh()
    {
        TaskAccountRefresh task = new TaskAccountRefresh();
        task.onTaskSucceeded += t => { };
        task.execute();
        return task;
    }

    /// <summary>
    /// Sends pushId silently and returns no task.
    /// </summary>
    public void DoPushLoginRequest(string pushId)
    {
        var task = new TaskAccountPush();
        task.Silent = true;
        task.SetPushId(pushId);
        task.execute();
    }
    
    public void DoPushLogoutRequest()
    {
        var task = new TaskAccountPushLogout();
        task.Silent = true;
        task.execute();
    }
}
