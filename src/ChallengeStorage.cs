/*
 * Keeps the user's challenge records in memory in the order they were added. Add does not check
 * for duplicate IDs, and GetChallenge scans the list, returning the first record with the ID or
 * null. GetAsJson maps each ID to a JSON string of the points together with the configured minimum
 * and question count. GetLatest returns the most recently added record.
 */
using System.Collections.Generic;
using MiniJSON;
using QuadaTix.Framework;
using UnityEngine;

public class ChallengeStorage
{
    private readonly List<Challenge> _challengeList = new List<Challenge>();

    public void Clear()
    {
        _challengeList.Clear();
    }

    public Challenge Add(Challenge challenge)
    {
        _challengeList.Add(challenge);
        return challenge;
    }

    /// <summary>
    /// Example: ID 4 with 2 points and a config of 3 correct answers and 5 questions maps 4 to an
    /// object with points 2, min 3, perfect 5. Without a config, min and perfect are 0. Two records
    /// with one ID make Dictionary.Add throw.
    /// </summary>
    public object GetAsJson()
    {
        Dictionary<int, string> list = new Dictionary<int, string>();
        foreach (var c in _challengeList)
        {
            Dictionary<string, int> counter = new Dictionary<string, int>();
            counter.Add("points", c.Points);
            ChallengeConfig cc = MonoSingleton<Config>.Instance.GetChallengeConfig(c.ID);
            int min = 0;
            int perfect = 0;
            if (cc != null)
            {
                min = cc.CorrectAnswers;
                perfect = cc.QuestionCount;
            }

            counter.Add("min", min);
            counter.Add("perfect", perfect);
            string jsonCounter = Json.Serialize(counter);
            list.Add(c.ID, jsonCounter);
        }
        return list;
    }

    public Challenge GetChallenge(int id)
    {
        foreach (Challenge challenge in _challengeList)
        {
            if (challenge.ID == id)
            {
                return challenge;
            }
        }

        return null;
    }

    public List<Challenge> GetChallenges()
    {
        // Returns the internal list itself, so changes the caller makes alter the storage.
        return _challengeList;
    }

    public Challenge GetLatest()
    {
        if (_challengeList.Count == 0)
        {
            return null;
        }
        return _challengeList[_challengeList.Count - 1];
    }
}
