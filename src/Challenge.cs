/*
 * Holds a user's record for one challenge: its ID and the points scored in it, which the challenge
 * point code compares with the challenge's required correct answers.
 */
using System.Collections.Generic;
using QuadaTix.Framework;

public class Challenge
{
    public int ID;
    public int Points;

    public bool challengeLevelUpShown = false;

    public Challenge()
    {
        
    }

    public Challenge(int id, int points = 0)
    {
        ID = id;
        Points = points;
    }

    public void IncreaseXP(int amount)
    {
      SingleplayerGame game = Singleton<CurrentGameModel>.Instance.GetGame() as SingleplayerGame;
      ChallengeConfig cc = game.ChallengeConfig;
    }

    /// <summary>
    /// Each call builds a new, empty dictionary, so callers never share one instance.
    /// </summary>
    public Dictionary<ChallengeProgressiveType, int> GetProgression()
    {
      return new Dictionary<ChallengeProgressiveType, int>();
    }
}
