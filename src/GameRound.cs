/*
 * One round of a multiplayer game, built from a stored dictionary plus a list of GameRoundQuestion
 * wrappers that all share the same linked game. MultiplayerGame.buildData creates each round and
 * then calls mergeData once per player. That call copies the player's fields under a "user_N_"
 * prefix, so keys like "user_1_answer_state" become readable here. Round state, answer state, the
 * category filter and question lookups are all derived from those prefixed keys and from the
 * round's "availableCategories" list.
 */
using System;
using System.Collections.Generic;
using QuadaTix.Framework;

[Serializable]
public class GameRound : DataObject{
	public Game linkedGame;
	public int index;
	public List<GameRoundQuestion> questions = new List<GameRoundQuestion>();

	public GameRound(){}
	//because dynamo doesn't really save a real object but just fields names ...
	//this method is here to "parse" a dictionary to create the real object
	public static GameRound create(Dictionary<string, object> jData, Game _linkedGame){
		GameRound instance = new GameRound();
		instance.data = jData;
		instance.linkedGame = _linkedGame;

		List<object> list;
		Dictionary<string, object> data;

		list = DictionaryUtils.getList(jData, "roundQuestions");
		foreach(object obj in list){
			data = obj as Dictionary<string, object>;
			GameRoundQuestion grq = GameRoundQuestion.create(data, _linkedGame);
			instance.questions.Add(grq);
		}

		return instance;
	}

	public void mergeData(string prefix, DataObject obj){
		foreach(KeyValuePair<string, object> _pair in obj.data){
			// The "index" key is skipped, so no prefixed index is added to the round.
			if(_pair.Key == "index") continue;
			// "roundQuestions" is not copied as a raw list. Each entry is matched by id to an
			// existing question and merged into it with the same prefix.
			if(_pair.Key == "roundQuestions"){
				List<object> list = DictionaryUtils.getList(obj.data, "roundQuestions");
				List<DataObject> dataQuestions = new List<DataObject>();
				foreach(object item in list){
					Dictionary<string, object> data = item as Dictionary<string, object>;
					dataQuestions.Add(DataObject.create<DataObject>(data));
				}
				foreach(GameRoundQuestion _question in questions){
					foreach(DataObject dataObj in dataQuestions){
						// Every pair of question and entry is compared, so an entry whose id
						// matches no question is dropped.
						if(_question.getId() == dataObj.getId()){
							_question.mergeData(prefix, dataObj);
						}
					}
				}
				continue;
			}
			// For example, with prefix "user_2_" the key "answer_state" is stored as
			// "user_2_answer_state". Dictionary.Add throws if that prefixed key is already
			// present.
			data.Add(prefix + _pair.Key, _pair.Value);
		}
	}

	/// <summary>
	/// A round counts as finished only when both players have FINISHED. Before that, the result is
	/// YourTurn until this user's own state is FINISHED.
	/// </summary>
	public GameRoundState getRoundState(int indexUser){
		if(isFinished()){
			// Any index other than 1 treats player 1 as the opponent; for example, indexUser 0 is
			// compared against 1.
			int indexOpponent = indexUser == 1 ? 2 : 1;
			if(getScore(indexUser) > getScore(indexOpponent)) return GameRoundState.Win;
			if(getScore(indexUser) < getScore(indexOpponent)) return GameRoundState.Lose;
			return GameRoundState.Draw;
		}
		if(!hasUserPlayed(indexUser)) return GameRoundState.YourTurn;
		return GameRoundState.Waiting;
	}

	public GameAnswerState getAnswerState(int indexUser){
		// A missing or unknown stored string falls back to None, as does the default return below.
		switch(getString("user_" + indexUser + "_answer_state")){
			case "NONE": return GameAnswerState.None;
			case "STARTED": return GameAnswerState.Started;
			case "FINISHED": return GameAnswerState.Finished;
		} 
		return GameAnswerState.None;
	}
	public void SetAnswerState(int indexUser, GameAnswerState state){
		string key = "user_" + indexUser + "_answer_state";
		switch(state){
			case GameAnswerState.None: setString(key, "NONE"); break;
			case GameAnswerState.Started: setString(key, "STARTED"); break;
			case GameAnswerState.Finished: setString(key, "FINISHED"); break;
		}
	}

	/// <summary>
	/// Returns the linked game's totals, not per-round values. The current user's index (1 if they
	/// are the first player, else 2) gets GetMyScore, and the other index gets GetOpponentScore.
	/// </summary>
	public int getScore(int indexUser){
        MultiplayerGame game = linkedGame as MultiplayerGame;
        if (game.IsCurrentUserFirstPlayer() && indexUser == 1 || !game.IsCurrentUserFirstPlayer() && indexUser == 2)
            return game.GetMyScore();
        return game.GetOpponentScore();
    }

    public bool isPerfect(int indexUser){
		int score = 0;
		foreach(GameRoundQuestion _grq in questions){
			// A question scores only if the answer is right and the question's category id is
			// among the round's categories.
			if(_grq.isRight(indexUser) && getCategories(indexUser).Exists(c => c.getId() == _grq.getQuestion().GetCategory().getId())) score ++;
		}
		// For example, if 3 questions fall in the allowed categories and all 3 are answered right,
		// this is true.
		return score == getQuestionCount(indexUser) ? true : false;
	}

	public bool isFinished(){
		if(hasUserPlayed(1) && hasUserPlayed(2)) return true;
		return false;
	}

	public bool hasUserPlayed(int indexUser){
		if(getAnswerState(indexUser) == GameAnswerState.Finished) return true;
		return false;
	}

	/// <summary>
	/// indexUser is not used. The list is the round-wide availableCategories, each resolved through
	/// RequestManager.
	/// </summary>
	public List<Category> getCategories(int indexUser){
		List<Category> list = new List<Category>();
		foreach(int availableCategory in getAvailableCategories())
			list.Add(MonoSingleton<RequestManager>.Instance.GetCategory(availableCategory));
		return list;
	}

	public List<int> getAvailableCategories(){
		List<int> categories = new List<int>();
		// Each id is parsed from its ToString, so numeric and string entries both work.
		// Non-numeric text makes int.Parse throw.
		foreach (object id in getList("availableCategories"))
			categories.Add(int.Parse(id.ToString()));
		return categories;
	}

	public List<Question> getQuestionsByCategory(int idCategory){
		List<Question> questions = new List<Question>();
		foreach (var grq in this.questions)
		{
			if (grq.getQuestion().GetCategory().getId() == idCategory)
			{
				questions.Add(grq.getQuestion());
			}
		}
		return questions;
	}

	/// <summary>
	/// Keeps round order and includes a question when its category id matches any category from
	/// getCategories.
	/// </summary>
	public List<Question> getAvailableQuestions(int indexUser){
		List<Question> questions = new List<Question>();
		foreach(GameRoundQuestion _grq in this.questions){
			bool isOk = false;
			foreach(Category _cat in getCategories(indexUser)){
				if(_grq.getQuestion().GetCategory().getId() == _cat.getId()){
					isOk = true;
					break;
				}
			}
			if(isOk) questions.Add(_grq.getQuestion());
		}
		return questions;
	}

	public int getQuestionCount(int indexUser){
		return getAvailableQuestions(indexUser).Count;
	}

	public Question getQuestion(int indexUser, int index){
		List<Question> aq = getAvailableQuestions(indexUser);
		// An index past the end returns a new Question, whose constructor seeds right_answer 1,
		// rather than throwing.
		if(aq.Count <= index) return new Question();
		return aq[index];
	}
}
