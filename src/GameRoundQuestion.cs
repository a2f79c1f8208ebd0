/*
 * Wraps one question of a round together with the game it belongs to. Per-player answer data is
 * merged in by GameRound.mergeData under "user_N_" prefixes. The getters read those keys, such as
 * "user_1_answer", and getQuestion resolves the full Question through the linked game by this
 * wrapper's id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameRoundQuestion : DataObject{
	public Game linkedGame;

	public GameRoundQuestion(){}
	//because dynamo doesn't really save a real object but just fields names ...
	//this method is here to "parse" a dictionary to create the real object
	public static GameRoundQuestion create(Dictionary<string, object> jData, Game _linkedGame){
		GameRoundQuestion instance = new GameRoundQuestion();
		instance.data = jData;
		instance.linkedGame = _linkedGame;
		return instance;
	}

	public void mergeData(string prefix, DataObject obj){
		foreach(KeyValuePair<string, object> _pair in obj.data){
			// "id" is skipped, so the wrapper keeps its own id and no prefixed copy of it is
			// added.
			if(_pair.Key == "id") continue;
			string _key = prefix + _pair.Key;
			// An existing key is kept, so the first value merged under a given prefixed key wins.
			// A repeat merge is ignored instead of throwing.
			if(data.ContainsKey(_key)) continue;
			data.Add(_key, _pair.Value);
		}
	}

	public Question getQuestion(){
		return linkedGame.GetQuestionById(getId());
	}

	public bool isRight(int indexUser){
		// Compares the stored answer number with the question's right_answer. For example, a
		// stored user_2_answer of 3 is right only when right_answer is 3.
		if(getInt("user_" + indexUser.ToString() + "_answer") == getQuestion().getInt("right_answer")) return true;
		return false;
	}

    public int RightAnswer(int indexUser)
    {
        // Returns 1 or 0 so that MultiplayerGame can sum this value as an opponent score.
        return isRight(indexUser) ? 1 : 0;
    }

    public int getUserAnswer(int indexUser){
		return getInt("user_" + indexUser.ToString() + "_answer");
	}

	public bool isWrong(int indexUser){
		return !isRight(indexUser);
	}

	public bool hasUsedJokerGambling(int indexUser){
		// Only the exact value 1 counts as used.
		if(getInt("user_" + indexUser.ToString() + "_joker_gambling") == 1) return true;
		return false;
	}
}
