    /*
     * Holds the signed-in user and two game lists, current games and defied games, and raises an
     * event when any of the three is replaced. It subscribes to AuthManager logout, which clears
     * the user and both lists, and to RequestManager's current-game updates, which insert or
     * replace that game in currentGames by id. AddUpdateParameter turns an UpdateType into server
     * field keys and DoAccountRequest sends them through RequestManager. LoginFacebook creates the
     * Facebook login task with its success handlers, and AuthFB then sets it up and runs it.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DragContent;
    using QuadaTix.Framework;

    public class UserManager : MonoSingleton<UserManager>
    {
        /// <summary>
        /// Null before setCurrentUser and after logout; myId and the update builders read it
        /// directly.
        /// </summary>
        public User currentUser;
        public event Action onUpdateUser;

        public List<Game> currentGames = new List<Game>();
        public event Action onUpdateGames;

        public List<Game> defiedGames = new List<Game>();
        public event Action onUpdateDefiedGames;

        /// <summary>
        /// Subscribes in Start, and OnDestroy removes both subscriptions.
        /// </summary>
        public void Start()
        {
            AuthManager.Instance.onAuthLogout += onAuthLogout;
            RequestManager.Instance.onUpdateCurrentGame += onUpdateCurrentGame;
        }

        protected override void OnDestroy() {

            base.OnDestroy ();
            // A NullReferenceException while unsubscribing is swallowed, so destruction carries
            // on.
            try {
                AuthManager.Instance.onAuthLogout -= onAuthLogout;
                RequestManager.Instance.onUpdateCurrentGame -= onUpdateCurrentGame;
            } catch (NullReferenceException) {}
		}

        void onAuthLogout()
        {
            currentUser = null;
            currentGames.Clear();
            defiedGames.Clear();
        }

        /// <summary>
        /// Ignored when there is no current game or the flag is false; otherwise the game is
        /// inserted or replaced through addGame.
        /// </summary>
        void onUpdateCurrentGame(bool updated)
        {
            if (RequestManager.Instance.currentGame == null)
                return;

            if (!updated)
                return;
            
            addGame(RequestManager.Instance.currentGame);
        }
        
        /// <summary>
        /// Removes the first game with a matching id. The break after Remove ends the loop before
        /// the changed list is enumerated again.
        /// </summary>
        public void removeGame(Game game)
        {
            foreach (Game g in currentGames)
            {
                if (g.getId() == game.getId())
                {
                    currentGames.Remove(g);
                    break;
                }
            }
        }

        /// <summary>
        /// Throws when no user is set, because it reads currentUser directly.
        /// </summary>
        public static string myId()
        {
            return Instance.currentUser.getId();
        }

        public void setCurrentUser(User user)
        {
            // A user with no data entries is ignored: currentUser keeps its value and no event
            // fires.
            if (!user.data.Any()) return;
            currentUser = user;

            if (onUpdateUser != null)
                onUpdateUser();
        }

        /// <summary>
        /// Replaces the list reference, so anyone holding the old list will not see later changes
        /// made here.
        /// </summary>
        public void setCurrentGames(List<Game> games)
        {
            currentGames = games;

            if (onUpdateGames != null)
                onUpdateGames();
        }

        public void setDefiedGames(List<Game> games)
        {
            defiedGames = games;

            if (onUpdateDefiedGames != null)
                onUpdateDefiedGames();
        }

        // called when we accept a defy (so remove the corresponding game, move the game to current games)
        public void defyAccept(Game defy)
        {
            removeDefy(defy.getId());
            addGame(defy);
        }

        public void defyDecline(string defyID)
        {
            removeDefy(defyID);
        }

        /// <summary>
        /// Matches by id and breaks after Remove, the same way removeGame does.
        /// </summary>
        void removeDefy(string defyID)
        {
            foreach (Game g in defiedGames)
            {
                if (g.getId() == defyID)
                {
                    defiedGames.Remove(g);
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces by id: a game with the same id is removed and the new one appended. Each call
        /// adds at most one entry per id, and the updated game moves to the end.
        /// </summary>
        void addGame(Game game)
        {
            Game other = null;

            foreach (Game g in currentGames)
            {
                if (g.getId() == game.getId())
                {
                    other = g;
                    break;
                }
            }

            if (other != null)
                currentGames.Remove(other);

            currentGames.Add(game);
        }

        public void FireUpdateGamelist()
        {
            if (onUpdateGames != null)
                onUpdateGames ();
        }

        // ------------------------------------------------------------------------------------------------------------

        public TaskAccountSearchNickname searchWithNickname(string nickname)
        {
            TaskAccountSearchNickname task = new TaskAccountSearchNickname(nickname);
            task.execute();

            return task;
        }

        /// <summary>
        /// Merges the parameters of every type into one dictionary. Dictionary.Add throws on a
        /// duplicate key, so two types that write the same field cannot be combined; for example,
        /// Complete and Currencies both add "currencies".
        /// </summary>
        public TaskAccountUpdate UpdateUser(List<UpdateType> typeList, bool silent = true)
        {
            var data = new Dictionary<string, string>();

            for (int i = 0; i < typeList.Count; i++)
            {
                UpdateType type = typeList[i];
                AddUpdateParameter(type, ref data);
            }

            return DoAccountRequest(data, silent);
        }

        public TaskAccountUpdate UpdateUser(UpdateType type, bool silent = true)
        {
            var data = new Dictionary<string, string>();
            AddUpdateParameter(type, ref data);
            return DoAccountRequest(data, silent);
        }
        
        /// <summary>
        /// Complete covers currencies, challenges, the stats and profile fields and the nickname.
        /// Email and Password are sent only when asked for on their own, and Avatar's two fields
        /// are also part of Complete's profile set.
        /// </summary>
        public void AddUpdateParameter(UpdateType type, ref Dictionary<string, string> data)
        {
            if (type == UpdateType.Complete || type == UpdateType.Currencies)
            {
                data.Add("currencies", currentUser.currency.ToJson());
            }

            if (type == UpdateType.Complete || type == UpdateType.Challenges)
            {
                data.Add("challenges", currentUser.challenges.ToJson());
            }

            if (type == UpdateType.Complete || type == UpdateType.Profile)
            {
                // World numbers 1, 2 and 3 in these keys map to WORLD_GREEK_ISLAND,
                // WORLD_EXOTIC_ISLAND and WORLD_COSTA_ISLAND.
                data.Add("stats/completeWorld1FinishNormal", currentUser.stats.GetCompleteWorldFinishNormal(WorldSection.WORLD_GREEK_ISLAND).ToString());
                data.Add("stats/completeWorld1FinishPerfect", currentUser.stats.GetCompleteWorldFinishPerfect(WorldSection.WORLD_GREEK_ISLAND).ToString());
                data.Add("stats/completeWorld2FinishNormal", currentUser.stats.GetCompleteWorldFinishNormal(WorldSection.WORLD_EXOTIC_ISLAND).ToString());
                data.Add("stats/completeWorld2FinishPerfect", currentUser.stats.GetCompleteWorldFinishPerfect(WorldSection.WORLD_EXOTIC_ISLAND).ToString());
                data.Add("stats/completeWorld3FinishNormal", currentUser.stats.GetCompleteWorldFinishNormal(WorldSection.WORLD_COSTA_ISLAND).ToString());
                data.Add("stats/completeWorld3FinishPerfect", currentUser.stats.GetCompleteWorldFinishPerfect(WorldSection.WORLD_COSTA_ISLAND).ToString());

                data.Add("profile/level", currentUser.profile.GetLevel().ToString());
                data.Add("profile/currentAvatar", currentUser.profile.Avatar.Get());
                data.Add("profile/currentBanner", currentUser.profile.Banner.Get());
                data.Add("profile/unlockedAvatar", currentUser.profile.Avatar.GetUnlockedJson());
                data.Add("profile/unlockedBanner", currentUser.profile.Banner.GetUnlockedJson());
                data.Add("profile/unlockedPhoto", currentUser.profile.Photo.GetUnlockedJson());
                data.Add("profile/highestSetting", currentUser.profile.HighestSetting.ToString());
                data.Add("profile/language", currentUser.profile.GetLanguage());
                // maxSlot comes from the Config default, not from the user's profile.
                data.Add("profile/maxSlot", Config.Instance.DefaultMaxSlots.ToString());
                data.Add("profile/spEnergy", currentUser.profile.SpEnergy.GetEnergyAmount().ToString());
                var levelIncreased = currentUser.profile.LevelIncreased;
                // addRanks is sent only when LevelIncreased is not zero.
                if (levelIncreased != 0)
                    data.Add("addRanks", levelIncreased.ToString());
            }

            if (type == UpdateType.Avatar)
            {
                data.Add("profile/currentAvatar", currentUser.profile.Avatar.Get());
                data.Add("profile/unlockedAvatar", currentUser.profile.Avatar.GetUnlockedJson());
            }

            if (type == UpdateType.Complete || type == UpdateType.Nickname)
            {
                data.Add ("nickname",currentUser.getNickname());
            }

            if (type == UpdateType.Email)
            {
                data.Add ("email",currentUser.getEmail());
            }

            if (type == UpdateType.Password)
            {
                data.Add ("password",currentUser.getPassword());
            }
        }

        /// <summary>
        /// Passes silent to RequestManager.AccountUpdate unchanged.
        /// </summary>
        TaskAccountUpdate DoAccountRequest(Dictionary<string, string> data, bool silent)
        {
            return RequestManager.Instance.AccountUpdate(data, silent);
        }

        /// <summary>
        /// Sends currencies, challenges and level together with the challenge id and the free-game
        /// flag.
        /// </summary>
        public TaskSpgameEnd EndSpGame(int challengeId, bool freeGame)
        {
            var data = new Dictionary<string, string>();
            data.Add("currencies", currentUser.currency.ToJson());
            data.Add("challenges", currentUser.challenges.ToJson());
            data.Add("profile/level", currentUser.profile.GetLevel().ToString());
            return RequestManager.Instance.EndSpGame(data, challengeId, freeGame);
        }
        
        /// <summary>
        /// Returns the task without executing it; the caller sets service and args and then runs
        /// it.
        /// </summary>
        public TaskAccountLoginFB LoginFacebook()
        {
            var taskLogin = new TaskAccountLoginFB();
            
            taskLogin.onTaskSucceeded += (Task sender) =>
            {
                // Next frame: the login's engine, which holds the Facebook friends, is set after this.
                MonoSingleton<Updater>.Instance.ExecuteNextFrame(() => UserFriendManager.Instance.DoUpdateRequest());
                // After the friend update is scheduled, the first error name is read.
                // "NICKNAME_NEEDED" also schedules the default Facebook profile data for the next
                // frame.
                var error = taskLogin.request.getFirstError().name;
                if (error == "NICKNAME_NEEDED")
                    MonoSingleton<Updater>.Instance.ExecuteNextFrame(()=> { UserFriendManager.Instance.SetDefaultDataForFb(); });
            };
            
            return taskLogin;
        }
    }
