/*
 * Simulates an opponent's answer in each round against the player's progress. Calculate must run
 * once per round: it records whether the opponent answers correctly, and GetOpponentAnswerId then
 * reads that result. The opponent's cap keeps it below CorrectNeeded while the player can still
 * win, and below the player's score once the player has won.
 */
using System.Collections.Generic;
using QuadaTix.Framework;

public class OpponentScore
{
    public int QuestionCount;
    public int CorrectNeeded;

    /// <summary>
    /// Holds one entry per Calculate call; the last entry says whether the opponent answered
    /// correctly this round.
    /// </summary>
    private readonly List<bool> _wins;
    private int _curPlayerScore;
    private int _curOpponentScore;
    private int _curRound;

    public OpponentScore()
    {
        _wins = new List<bool>();
    }

    public bool Calculate(bool playerWonCurrentRound)
    {
        if (playerWonCurrentRound)
        {
            _curPlayerScore++;
        }
        _curRound++;

        int opponentMaxScore = GetOpponentMaxScore();
        // Example with QuestionCount 5 and CorrectNeeded 3, where the player wins rounds 1 to 3:
        // the cap is 2, so the opponent scores in rounds 1 and 2; in round 3 the player reaches 3,
        // the cap becomes 3 - 1 = 2, and the opponent misses.
        bool win = _curOpponentScore + 1 <= opponentMaxScore;

        if (win)
        {
            bool playerWonGame = _curPlayerScore >= CorrectNeeded;
            if (!playerWonGame)
            {
                _curOpponentScore ++;
            }
            else
            {
                // When the player has already won and the cap still allows another point, a coin
                // flip decides the opponent's result.
                bool secondRandom = Singleton<RandomGenerator>.Instance.Next(0, 2) == 1;
                if (secondRandom)
                {
                    _curOpponentScore ++;
                }
                else
                {
                    win = false;
                }
            }
        }

        _wins.Add(win);
        return win;
    }

    public int GetScore()
    {
        return _curOpponentScore;
    }

    private bool HasPlayerWinGame()
    {
        return _curPlayerScore >= CorrectNeeded;
    }

    private bool CanPlayerStillWin()
    {
        int restOfRounds = QuestionCount - _curRound;
        return (_curPlayerScore + restOfRounds) >= CorrectNeeded;
    }

    public int GetOpponentMaxScore()
    {
        if (HasPlayerWinGame())
        {
            return _curPlayerScore - 1;
        }
        if (CanPlayerStillWin())
        {
            return CorrectNeeded - 1;
        }
        // The player can no longer reach CorrectNeeded, so the opponent's cap is the full question
        // count.
        return QuestionCount;
    }

    public int GetOpponentAnswerId(int correctAnswerId)
    {
        // Needs at least one prior Calculate call. A correct opponent answers with
        // correctAnswerId; otherwise a random index picks one of the other ids from 1 to 4.
        bool opponentAnswerWin = _wins[_wins.Count-1];
        if (opponentAnswerWin)
        {
            return correctAnswerId;
        }

        List<int> availableAnswers = new List<int>
        {
            1, 
            2, 
            3, 
            4
        };
        availableAnswers.Remove(correctAnswerId);

        int randomIndex = Singleton<RandomGenerator>.Instance.Next(0, 3);
        return availableAnswers[randomIndex];
    }

    public void IncreaseRandom()
    {
        int minValue = _curOpponentScore;
        int maxValue = QuestionCount + 1;
        // Sets the score to a random value drawn from the current score up to the QuestionCount +
        // 1 bound, ignoring the cap from GetOpponentMaxScore.
        int randomValue = Singleton<RandomGenerator>.Instance.Next(minValue, maxValue);
        _curOpponentScore = randomValue;
    }
}
