/*
 * Base class for a game mode. It keeps the question list, the index of the current question and
 * the player's answers, stored by the same index, and leaves scoring and winning to subclasses.
 * Answers are recorded with SetAnswer before IncreaseQuestionIndex moves on, and server data is
 * merged in through Update.
 */
using System.Collections.Generic;
using Amazon.DynamoDBv2.Model;
using System;
using System.Linq;
using MiniJSON;

/**
* All Opened Game User have to comprimise
*/
public abstract class Game : DataObject 
{
	public User user1;
	public User user2;
	protected DateTime date;
	public List<Question> Questions;
	public int CurrentQuestionIndex;
	public GameSettings Settings;
	public DateTime dateExpire;
	public List<int> UserAnswers;
	public ChallengeConfig ChallengeConfig { get; set; }

	// Ruleset defines the variations of the current game type
	public Ruleset Ruleset { get; protected set; }

	protected Game () {
		this.date = DateTime.Now;
		this.Questions = new List<Question> ();
		this.CurrentQuestionIndex = 0;
		UserAnswers = new List<int> ();
	}

	public void SetRuleset(RulesetType rulesetType)
	{
		this.Ruleset = Ruleset.create (rulesetType);
		this.Ruleset.Game = this;
	}

	public abstract bool IsFinished ();
	public abstract int GetMyScore();
	public abstract int GetOpponentScore();
	public abstract bool HasWin (string idUser = "");
	public abstract bool HasPerfect ();
	public abstract User GetMe();
	public abstract void CalculateOpponentScore ();
	public abstract int GetOpponentAnswerId();

	/// <summary>
	/// Overwrites the answer at the current index when one exists and otherwise appends it, so
	/// answers must be given in question order to stay aligned with the questions.
	/// </summary>
	public virtual void SetAnswer ( int answerID ) {
		if (CurrentQuestionIndex < UserAnswers.Count)
		{
			UserAnswers[CurrentQuestionIndex] = answerID;
		}
		else
		{
			UserAnswers.Add(answerID);
		}
	}
		
	public void IncreaseQuestionIndex () {
		CurrentQuestionIndex += 1;
	}
		
	public virtual int GetCorrectAnswerId ()
	{
		Question q = GetCurrentQuestion();
		if ( q == null) {
			return -1;
		}
		return q.GetRightAnswer();
	}

	/// <summary>
	/// Counts only questions before the current index; with the index at 3 and answers right,
	/// wrong, right, it returns 2.
	/// </summary>
	public virtual int GetCorrectAnswerCount ()
	{
		int temp = 0;
		for ( int i = 0 ; i < CurrentQuestionIndex ; i ++ ) {
			if ( PlayerAnsweredCorrect (i) )
			{
				temp ++;
			}
		}
		return temp;
	}

	/// <summary>
	/// An index past the question list counts as wrong; an index inside it needs a recorded answer.
	/// </summary>
	protected bool PlayerAnsweredCorrect ( int qIndex )
	{
		if ( qIndex > this.Questions.Count - 1  )
			return false;

		return Questions[qIndex].isCorrect( UserAnswers[qIndex]);
	}

	public bool PlayerAnsweredCorrect ()
	{
		return PlayerAnsweredCorrect ( CurrentQuestionIndex);
	}
	public int GetAnswerIndex () {
		return UserAnswers [CurrentQuestionIndex];
	}

	/// <summary>
	/// Resets the answers.  Nobody has answered.
	/// </summary>
	public void ResetAnswers()
	{
		// Keeps the list length and marks every slot as -1.
		for( int index = 0; index < UserAnswers.Count; index++ ){
			UserAnswers[index] = - 1;
		}					
	}

	/// <summary>
	/// Merges the game record, with its rounds already parsed, into data and then rebuilds the
	/// fields from it.
	/// </summary>
	public void Update ( DynamoGame obj) {
		this.updateData ( obj.toData());
		this.buildData ();
	}

	public DateTime GetDate()
	{
		return date;
	}

	public int GetSecondRemaining () {
		return getInt ( "secondRemaining");
	}

	public string getId () {
		return getString("id");
	}

	/// <summary>
	/// An unknown id gives a new empty Question, never null.
	/// </summary>
	public Question GetQuestionById ( int id ) {
		foreach ( Question q in Questions ) {
			if ( q.getId () == id ) {
				return q;
			}
		}
		return new Question ();
	}

	public Question GetCurrentQuestion ()
	{
		if (this.CurrentQuestionIndex >= this.Questions.Count)
			return null;

		return this.Questions [CurrentQuestionIndex];
	}
	/// <summary>
	/// A singleplayer game needs a reward result status, a multiplayer game must also have ended,
	/// and any other type only needs a win.
	/// </summary>
	public bool HasWinWithReward()
	{
		// Normal Mode
		if (this is SingleplayerGame) 
		{
			var game = this as SingleplayerGame;

			var status = game.GetSpGameResultStatus ();
			return status == SpGameResultStatus.WinWithReward;
		} 
		else if (this is MultiplayerGame) 
		{
			return this.HasWin () && ((MultiplayerGame)this).HasEnded ();
		} 
		else 
		{
			return this.HasWin ();
		}
	}
}
