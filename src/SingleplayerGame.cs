/*
 * Models a single-player challenge against a simulated OpponentScore. The constructor sets the
 * ruleset, takes the current user as user1 and an empty User as user2, and leaves ChallengeConfig
 * null. That config must be assigned before Init copies its question count and required correct
 * answers into the opponent. Reward checks compare the current score with the points already
 * stored for this challenge.
 */
using UnityEngine;

public class SingleplayerGame : Game
{
    private readonly OpponentScore _opponentScore;

    public World World;


    public SingleplayerGame(RulesetType rulesetType)
    {
        ChallengeConfig = null;

        SetRuleset(rulesetType);

        user1 = QuadaTix.Framework.MonoSingleton<UserManager>.Instance.currentUser;
        user2 = new User();

        _opponentScore = new OpponentScore();
    }

    public void Init()
    {
	    // Without a config the opponent keeps its default counts, and the method returns after
	    // logging an error.
	    if(ChallengeConfig == null)
	    {
		    Debug.LogError("No ChallengeConfig set in SingleplayerGame.Init()");
            return;
	    }


        _opponentScore.QuestionCount = ChallengeConfig.QuestionCount;
        _opponentScore.CorrectNeeded = ChallengeConfig.CorrectAnswers;
    }

    public override bool IsFinished()
    {
        return Ruleset.IsEnded();
    }

    public override int GetMyScore(){
		return GetCorrectAnswerCount();
	}

	public override void CalculateOpponentScore()
	{
		bool playerWasCorrect = PlayerAnsweredCorrect();
		_opponentScore.Calculate(playerWasCorrect);
	}

	public override int GetOpponentAnswerId()
	{
		int correctAnswer = GetCorrectAnswerId();
		return _opponentScore.GetOpponentAnswerId(correctAnswer);
	}

	public override int GetOpponentScore()
	{
		return _opponentScore.GetScore();
	}

	public void IncreaseOpponentScoreRandom()
	{
		_opponentScore.IncreaseRandom();
	}

    /// <summary>
    /// idUser is ignored. Winning means reaching the challenge's required correct answers.
    /// </summary>
    public override bool HasWin(string idUser = ""){
		return GetCorrectAnswerCount() >= ChallengeConfig.CorrectAnswers;
    }

	public override bool HasPerfect(){
		return GetCorrectAnswerCount() == ChallengeConfig.QuestionCount;
    }

	public bool HasFirstReward()
	{
		int earlierScore = user1.challenges.GetChallenge(ChallengeConfig.ChallengeID).Points;
		int curScore = GetMyScore();
		int challengeScore = ChallengeConfig.CorrectAnswers;
		// True only when the threshold is crossed for the first time. For example, with 7
		// required, earlier points of 5 and a current score of 8 give true, while earlier points
		// of 7 give false.
		return earlierScore < challengeScore && curScore >= challengeScore;
	}

	
	/// <summary>
	/// True when this first-time pass is also a perfect score.
	/// </summary>
	public bool HasTwoRewards()
	{
		int earlierScore = user1.challenges.GetChallenge(ChallengeConfig.ChallengeID).Points;
		int challengeScore = ChallengeConfig.CorrectAnswers;
        return earlierScore < challengeScore && HasSecondReward();
	}
	
	public bool HasSecondReward()
	{
		int earlierScore = user1.challenges.GetChallenge(ChallengeConfig.ChallengeID).Points;
		int curScore = GetMyScore();
		int maxQuestions = ChallengeConfig.QuestionCount;
		// True for a perfect score that differs from the stored points. For example, with 10
		// questions and 10 earlier points, the result is false.
		return curScore == maxQuestions && curScore != earlierScore;
	}

	public bool IsWinWithReward()
	{
		return HasFirstReward() || HasSecondReward();
	}

	public SpGameResultStatus GetSpGameResultStatus()
	{
		SpGameResultStatus status = SpGameResultStatus.Lost;

		// A win with a reward takes priority. A plain win comes next, and anything else stays
		// Lost.
		if(IsWinWithReward())
		{
			status = SpGameResultStatus.WinWithReward;
		}
		else if (HasWin())
		{
			status = SpGameResultStatus.WinWithoutReward;
		}

		return status;
	}

	public override User GetMe(){
		return user1;
	}

}
