/*
 * Represents a two-player game built from a stored dictionary. buildData parses the date,
 * settings, rounds, questions and expiry, then merges each player's per-round data under "user_1_"
 * and "user_2_" prefixes. onCreated then resolves user1 and user2 so that the current user object
 * fills its own slot. Most turn, question and category queries go through the last round. The
 * opponent's score is kept in a cached field that only the two Calculate…OpponentScore methods
 * fill, so GetUserState and GetOpponentScore depend on one of them having run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QuadaTix.Framework;

public class MultiplayerGame : Game
{
    public List<GameRound> rounds = new List<GameRound>();

    /// <summary>
    /// Cached opponent score. It stays 0 until CalculateOpponentScore or
    /// CalculateOverallOpponentScore writes it.
    /// </summary>
    int _opponentScore;
    
    public MultiplayerGame()
    {
    }

    protected override void onCreated()
    {
        base.onCreated();
        User currentUser = MonoSingleton<UserManager>.Instance.currentUser;
        Dictionary<string, object> d1 = getDictionary("user1");
        User user_1 = DataObject.create<User>(d1);
        Dictionary<string, object> d2 = getDictionary("user2");
        User user_2 = DataObject.create<User>(d2);

        // When stored player 1 is the current user, the live currentUser object replaces that
        // slot. Otherwise the current user is placed as user2 without a further id check.
        if (user_1.getId() == currentUser.getId())
        {
            user1 = currentUser;
            user2 = user_2;
			// Only in this branch, an empty opponent gets the configured unknown sprite as its
			// avatar.
			if(user2.IsEmpty()){
				user2.profile.Avatar.Set(MonoSingleton<Config>.Instance.UnknownSprite.name, string.Empty);
			}
        }
        else
        {
            user1 = user_1;
            user2 = currentUser;
        }
    }

    /// <summary>
    /// Returns 0 for an id matching neither player. Callers then build keys like "user_0_…",
    /// getUser maps 0 to user2, and GetOpponentIndex maps 0 to 1.
    /// </summary>
    public int GetIndexUser(string idUser)
    {
        if (idUser == user1.getId())
            return 1;
        if (idUser == user2.getId())
            return 2;
        return 0;
    }

    public GameRound GetRound(int index)
    {
        if (rounds.Count > index)
            return rounds[index];
        // An out-of-range index returns a new GameRound that has no linked game.
        return new GameRound();
    }

    public GameRound GetLastRound()
    {
        if (rounds.Count > 0)
            return rounds[rounds.Count - 1];
        return new GameRound();
    }

    public int GetLastRoundIndex()
    {
        // Returns 0 both when there are no rounds and when there is exactly one.
        if (rounds.Count > 0)
            return rounds.Count - 1;
        return 0;
    }

    protected override void buildData()
    {
        base.buildData();
        String dateString = getString("date_created");
        // An empty or all-zero date falls back to the current time. Any other text must match
        // yyyy-MM-dd HH:mm:ss exactly, or ParseExact throws.
        if (dateString == String.Empty || dateString == "0000-00-00 00:00:00")
            date = DateTime.Now;
        else
            date = DateTime.ParseExact(dateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        Settings = GameSettings.create(getDictionary("settings"));

        List<Object> listRounds;
        Dictionary<string, object> dataRound;
        listRounds = getList("rounds");
        // The round list is rebuilt, and each round's index is its position in "rounds".
        rounds = new List<GameRound>();
        int _indexRound = 0;
        foreach (object obj in listRounds)
        {
            dataRound = obj as Dictionary<string, object>;
            GameRound _gr = GameRound.create(dataRound, this);
            _gr.index = _indexRound;
            rounds.Add(_gr);
            _indexRound++;
        }

        List<Object> listRoundsUser1;
        List<Object> listRoundsUser2;
        // These two lists hold each player's data for each round, aligned with "rounds" by
        // position.
        listRoundsUser1 = getList("roundsUser1");
        listRoundsUser2 = getList("roundsUser2");

        int _index = 0;
        foreach (GameRound _gr in rounds)
        {
            // A player list shorter than "rounds" leaves the later rounds without that player's
            // data. For example, with 3 rounds and 2 entries, round 3 gets nothing for that
            // player.
            if (listRoundsUser1.Count > _index)
            {
                dataRound = listRoundsUser1[_index] as Dictionary<string, object>;
                DataObject _dataUser1 = DataObject.create<DataObject>(dataRound);
                // This is the prefix that getAnswerState and GameRoundQuestion read back, as in
                // "user_1_answer_state" and "user_1_answer".
                _gr.mergeData("user_1_", _dataUser1);
            }
            if (listRoundsUser2.Count > _index)
            {
                dataRound = listRoundsUser2[_index] as Dictionary<string, object>;
                DataObject _dataUser2 = DataObject.create<DataObject>(dataRound);
                _gr.mergeData("user_2_", _dataUser2);
            }
            _index++;
        }

        List<object> listQuestions;
        listQuestions = DictionaryUtils.getList(data, "questions");
        Questions = new List<Question>();
        foreach (object obj in listQuestions)
        {
            Dictionary<string, object> dataQuestion = obj as Dictionary<string, object>;
            Question q = Question.create(dataQuestion);
            Questions.Add(q);
        }

        // The expiry is the current time plus GetSecondRemaining, so it is fixed at build time.
        dateExpire = DateTime.Now.AddSeconds((GetSecondRemaining()));

        // The standard ruleset ends once CurrentQuestionIndex equals Questions.Count.
        SetRuleset(RulesetType.StandardRuleset);
    }

    public override int GetMyScore(){
		return GetCorrectAnswerCount();
	}
	public override int GetOpponentScore(){
		// Returns -1 only while the user is player 1 and the opponent slot is still empty.
		if(IsMpGameWithoutOpponent()) return -1;
		return _opponentScore;
	}

	bool IsMpGameWithoutOpponent(){
		// Player 2 always has an opponent, because player 1 exists.
		if(GetMyIndex() == 2) return false;
		if(!user2.IsEmpty()) return false;
		return true;
	}

	/// <summary>
	/// Counts rounds where this index's round score is strictly higher, so tied rounds count for
	/// neither player.
	/// </summary>
	int GetOverallScore(int indexUser){
		int indexOpponent = indexUser == 1 ? 2 : 1;
		int score = 0;
		for (var i = 0; i < rounds.Count; i++){
			GameRound round = rounds[i];
			if(round.getScore(indexUser) > round.getScore(indexOpponent))
				score ++;
		}
		return score;
	}

	/// <summary>
	/// An empty id falls back to the current user. Both an ordinary win and a win by the opponent's
	/// give-up count.
	/// </summary>
	public override bool HasWin(string idUser = ""){
		if(string.IsNullOrEmpty(idUser)) idUser = GetMyId();
		GameUserState uState = GetUserState(idUser);
		return (uState == GameUserState.Win || uState == GameUserState.WinGiveUp);
    }
	public override bool HasPerfect(){
		return GetCorrectAnswerCount() == Questions.Count;
    }
	public bool HasMeWin(){
		string idUser = GetMe().getId();
		return HasWin(idUser);
    }

	public GameState GetState(){
		// A missing or unknown state string gives None. SetState writes nothing for None.
		switch(getString("state")){
		case "CREATED": return GameState.Created;
		case "PENDING": return GameState.Pending;
		case "IN_PROGRESS": return GameState.InProgress;
		case "FINISHED": return GameState.Finished;
		} 
		return GameState.None;
	}
	public void SetState(GameState state){
		string key = "state";
		switch(state){
		case GameState.Created: setString(key, "CREATED"); break;
		case GameState.Pending: setString(key, "PENDING"); break;
		case GameState.InProgress: setString(key, "IN_PROGRESS"); break;
		case GameState.Finished: setString(key, "FINISHED"); break;
		}
	}

	/// <summary>
	/// The finished branch judges the current user by GetMyIndex, not by idUser; idUser is used
	/// only in the unfinished branch. The user's own give-up is checked first, so if both flags are
	/// set the result is LoseGiveUp. Scores compare against the cached field with a strict &gt;, so
	/// a tie gives Lose.
	/// </summary>
	public GameUserState GetUserState(string idUser){
		if(IsFinished()){
			if(getInt("user_" + GetMyIndex() + "_giveup") != 0) return GameUserState.LoseGiveUp;
			if(getInt("user_" + GetOpponentIndex() + "_giveup") != 0) return GameUserState.WinGiveUp;
			if(GetMyScore() > _opponentScore) return GameUserState.Win;
			return GameUserState.Lose;
		}else{
			if(CanPlay(idUser)) return GameUserState.YourTurn;
			return GameUserState.Waiting;
		}
	}

	public bool CanPlay(string idUser){
		// The result becomes false once the last round marks this user's answer state FINISHED. An
		// unknown id maps to index 0 and can always play.
		if(GetLastRound().hasUserPlayed(GetIndexUser(idUser))) return false;
		return true;
	}

	public bool IsCurrentUserFirstPlayer(){
		return GetIndexUser(MonoSingleton<UserManager>.Instance.currentUser.getId()) == 1;
	}

	/// <summary>
	/// The checks run in this order, so a give-up flag or a FINISHED state only ends the game after
	/// the opponent has joined and played the last round.
	/// </summary>
	public override bool IsFinished(){
		//two players are needed to finish a game
		if(user2.IsEmpty() || CanPlay(user2.getId())) return false;
		//a player has given up ...
		if(getInt("user_1_giveup") != 0 || getInt("user_2_giveup") != 0) return true;

		// A stored "FINISHED" state ends the game even if no one has reached the winning round
		// count.
		if(GetState() == GameState.Finished) return true;

		//normal finish
		if(GetOverallScore(1) >= Settings.getWinNbRound() || GetOverallScore(2) >= Settings.getWinNbRound()) return true;
		return false;
	}

	public bool CanHaveReward(string idUser){
		if(!IsFinished()) return false;
		if(HasBeenRewarded(idUser)) return false;
		return true;
	}

	public bool HasBeenRewarded(string idUser){
		// The collected flag must be exactly 1. HasGiveUp below also requires 1, while IsFinished
		// accepts any non-zero give-up value.
		if(getInt("user_" + GetIndexUser(idUser) + "_collected") == 1) return true;
		return false;
	}

	public bool HasGiveUp(string idUser){
		if(getInt("user_" + GetIndexUser(idUser) + "_giveup") == 1) return true;
		return false;
	}

	public List<Category> GetUserCategories(string idUser){
		return GetLastRound().getCategories(GetIndexUser(idUser));
	}

	public List<Question> GetQuestionsByCategory(int idCategory){
		return GetLastRound().getQuestionsByCategory(idCategory);
	}

	public int GetQuestionCount(string idUser){
		return GetLastRound().getQuestionCount(GetIndexUser(idUser));
	}

	public Question GetQuestion(string idUser, int index){
		return GetLastRound().getQuestion(GetIndexUser(idUser), index);
	}

	public Category GetCategory(int index){
		// Looks up by position in the last round's question list. Out of range returns a new
		// Category.
		if(GetLastRound().questions.Count <= index) return new Category();
		return GetLastRound().questions[index].getQuestion().GetCategory();
	}

	public int GetMyIndex(){
		return GetIndexUser(GetMyId());
	}

	public string GetMyId()
	{
        return UserManager.myId();
    }

    public int GetOpponentIndex(){
		return GetMyIndex() == 1 ? 2 : 1;
	}

    public override User GetMe()
    {
        return getUser(GetMyIndex());
    }

    public User getOpponent(){
		return getUser(GetOpponentIndex());
	}

	User getUser(int index){
		if(index == 1) return user1;
		return user2;
	}

	/// <summary>
	/// A negative result puts this game first. Finished games sort before unfinished ones. Among
	/// unfinished games, those where it is the current user's turn come first. Ties are ordered by
	/// ascending date.
	/// </summary>
	public int CompareTo(MultiplayerGame value){
		if(IsFinished()) return value.IsFinished() ? DateTime.Compare(GetDate(), value.GetDate()) : -1;
		if(value.IsFinished()) return 1;
		if(GetUserState(UserManager.myId()) == GameUserState.YourTurn){
			if(value.GetUserState(UserManager.myId()) == GameUserState.YourTurn) return DateTime.Compare(GetDate(), value.GetDate());
			return -1;
		}else{
			if(value.GetUserState(UserManager.myId()) == GameUserState.YourTurn) return 1;
			return DateTime.Compare(GetDate(), value.GetDate());
		}
	}

	public override void CalculateOpponentScore(){
		// Counts questions up to and including the current one. For example, CurrentQuestionIndex
		// 2 sums the opponent's 1/0 results over Questions[0..2].
		int questionNumber = CurrentQuestionIndex + 1;
		int score = 0; 
		int opponentId = GetOpponentIndex();

		for (int i = 0; i < questionNumber; i++)
		{
			int curQuestionId = Questions[i].getId();
			var round = GetLastRound();
			// Questions may be ordered differently from the round's list, so each one is matched
			// by id.
			GameRoundQuestion rQuestion = round.questions.Find(x => x.getId() == curQuestionId);
			score += rQuestion.RightAnswer(opponentId);
		}
		
		_opponentScore = score;
	}


	public void CalculateOverallOpponentScore()
	{
		// Sums over every question of the last round in round order, independent of
		// CurrentQuestionIndex.
		int questionNumber = GetLastRound().questions.Count;
		int score = 0;
		int opponentId = GetOpponentIndex();

		for (int i = 0; i < questionNumber; i++)
		{
			var round = GetLastRound();
			GameRoundQuestion rQuestion = round.questions[i];
			score += rQuestion.RightAnswer(opponentId);
		}

		_opponentScore = score;
	}

	/// <summary>
	/// Stores the current user's answers of the last round and moves CurrentQuestionIndex to the
	/// end, which marks the standard ruleset as ended.
	/// </summary>
	public void CalculateMyScore(){
		int index = GetMyIndex();

		List<GameRoundQuestion> questions = GetLastRound().questions;
		int questionCount = questions.Count;
		List<int> userAnswers  = new List<int>();

		for (int i = 0; i < questionCount; i++)
		{
			GameRoundQuestion rQuestion = questions[i];
			// Answers are collected in the last round's question order, using the current user's
			// index.
			userAnswers.Add(rQuestion.getUserAnswer(index));
		}
		
		CurrentQuestionIndex = questionCount;
		UserAnswers = userAnswers;
	}

	public override int GetOpponentAnswerId()
	{
		int curQuestionId = Questions[CurrentQuestionIndex].getId();
		var round = GetLastRound();
		GameRoundQuestion rQuestion = round.questions.Find(x => x.getId() == curQuestionId);
    	int answer = rQuestion.getUserAnswer(GetOpponentIndex());
		// A stored answer of 0 is reported as -1.
		if (answer == 0)
		{
			answer = -1;
		}
		return answer;
	}

	public GameType GetType(){
		// A missing or unknown type gives Normal.
		switch(getString("type")){
		case "NORMAL": return GameType.Normal;
		case "DEFY": return GameType.Defy;
		} 
		return GameType.Normal;
    }

	public List<int> GetAvailableCategories(){
		return GetLastRound().getAvailableCategories();
	}

	/// <summary>
	/// Drops every third question (positions 3, 6, 9...). From a list of 9 that leaves 6, which are
	/// shuffled, then the dropped one of the favourite category, if any, is appended at the end.
	/// </summary>
	public void RemoveQuestionsForFavouriteCategory(int idFavouriteCategory){
		int _count = Questions.Count;
		Question _keep = null;
		// Iterating backwards keeps RemoveAt from shifting the positions that are still to be
		// checked.
		for(int i = _count - 1; i >= 0; i--){
			// This matches zero-based indexes 2, 5, 8 and so on, which are positions 3, 6, 9 and
			// so on.
			if((i + 1) % 3 == 0){
				// Scanning backwards, the last match kept is the earliest dropped one; if none
				// matches, nothing is appended.
				if(Questions[i].GetTopicId() == idFavouriteCategory) _keep = Questions[i];
				Questions.RemoveAt(i);
			}
		}
		Questions.Shuffle();
		if(_keep != null) Questions.Add(_keep);
	}


	public bool HasEnded()
	{		
		GameRound lastRound = GetLastRound();
		// True once both players have FINISHED the last round.
		return lastRound.isFinished();
	}

	public bool IsDraw()
	{
		// A game is never a draw while the opponent slot is empty or the opponent can still play.
		if(user2.IsEmpty() || CanPlay(user2.getId()))
			return false;

		GameRound lastRound = GetLastRound();
		int myScore = lastRound.getScore(1);
		int opponentScore = lastRound.getScore(2);
		return myScore == opponentScore;
	}

	public bool CanShowResult()
	{
		int offsetSec = GetSecondRemaining();
		// A time offset below -1 second also allows showing the result, but only after the last
		// round has ended.
		bool _bloowNegativeGiveUp = offsetSec < -1;

		if(!HasEnded()) return false;
		return IsFinished() || IsDraw() || _bloowNegativeGiveUp;
	}
}
