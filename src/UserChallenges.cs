/*
 * Holds a user's challenge progress. ParseChallenges loads the progression dictionary from the
 * data into a ChallengeStorage, ToJson writes it back, and the other methods answer progress
 * questions from that storage. The next playable challenge is found by walking the configured
 * chain of challenge points from the start point, passing each one whose stored points reach its
 * required correct answers. Per-world completion is computed into two dictionaries and reused
 * until it is recalculated.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserChallenges : DataObject
{
	public Dictionary<int, bool> WorldCompleteNormal { get; private set; }
	public Dictionary<int, bool> WorldCompletePerfect { get; private set; }

	private readonly ChallengeStorage _storage;

	public UserChallenges()
	{
		_storage = new ChallengeStorage();
		WorldCompleteNormal = new Dictionary<int, bool>();
		WorldCompletePerfect = new Dictionary<int, bool>();
	}

	public void ParseChallenges()
	{
		// Clearing first makes a reparse replace earlier entries instead of merging with them.
		_storage.Clear();

		Dictionary<string, object> challenges = getDictionary("progression");

		if(challenges == null)
		{
			return;
		}

		foreach(var challenge in challenges)
		{
			// An entry that fails to convert or parse is skipped without any message, and the
			// remaining entries still load.
			try
			{
				var ch = new Challenge();
				// Keys are challenge ids written as text; each value is itself a JSON string whose
				// "points" field is read and whose other fields are ignored.
				ch.ID = System.Convert.ToInt32(challenge.Key);

				var fullChallenge = MiniJSON.Json.Deserialize(challenge.Value.ToString());
				var resultDictionary = fullChallenge as System.Collections.IDictionary;

				foreach (var dic in resultDictionary)
				{
					if (dic == null)
					{
						continue;
					}

					var kvp = (System.Collections.DictionaryEntry) dic;

					switch (kvp.Key.ToString())
					{
						case "points":
							ch.Points = System.Convert.ToInt32(kvp.Value);
							break;
					}
				}

				_storage.Add(ch);
			}
			catch
			{

			}
		}
	}

	public override string ToJson()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("progression", _storage.GetAsJson());
		return MiniJSON.Json.Serialize(data);
	}

	public Challenge GetChallenge(int id)
	{
		return _storage.GetChallenge(id);
	}

	public Challenge Unlock(int id)
	{
		var challenge = _storage.GetChallenge(id);
		if (challenge == null)
		{
			// A challenge that is not yet stored is created from the id and 0, added, and returned
			// as given back by the storage.
			return _storage.Add(new Challenge(id, 0));
		}
		return challenge;
	}

	public void Clear()
	{
		// Clears the data of the current user's challenges object first, then this instance's
		// storage.
		QuadaTix.Framework.MonoSingleton<UserManager>.Instance.currentUser.challenges.data.Clear();
		_storage.Clear();
	}

	public List<Challenge> GetChallenges()
	{
		return _storage.GetChallenges();
	}

	public bool IsUnlocked(int challengeID)
	{
		// The next challenge point in the chain counts as unlocked even before it is stored.
		return GetChallenge(challengeID) != null || IsHighestChallengePoint(challengeID);
	}

	public bool IsSettingUnlocked(ChallengePointView chView)
	{
		int worldNumber = (int) chView.ChallengeConfig.InsideWorld;
		// Maps the four listed worlds to setting numbers 0 to 3; any other world keeps its enum's
		// integer value.
		switch (chView.ChallengeConfig.InsideWorld)
		{
			case World.None:
				worldNumber = 0;
				break;
			case World.BluePlanet:
				worldNumber = 1;
				break;
			case World.Jungles:
				worldNumber = 2;
				break;
			case World.Grassland:
				worldNumber = 3;
				break;
		}

		return QuadaTix.Framework.MonoSingleton<UserManager>.Instance.currentUser.profile.HighestSetting >= worldNumber;
	}

	public bool IsHighestChallengePoint(int searchedChallengeID)
	{
		return GetNextChallengePointChallengeId() == searchedChallengeID;
	}

	public int GetNextChallengePointChallengeId()
	{
		var startChallengePoint = QuadaTix.Framework.MonoSingleton<Config>.Instance.StartChallengePoint;
		return CheckChallengePoint(startChallengePoint);
	}

	private int CheckChallengePoint(ChallengePointView chView)
	{
		// A stored point with enough points moves the walk on to its successor. A point that is
		// unstored, not yet passed or has no successor ends the walk with its own id. Example:
		// start A is passed and B has 2 points but needs 5, so B's id is returned.
		ChallengeConfig challengeConfig = chView.ChallengeConfig;
		int challengeId = challengeConfig.ChallengeID;
		var challenge = GetChallenge(challengeId);
		if (challenge != null)
		{
			if (challenge.Points >= challengeConfig.CorrectAnswers)
			{
				var nexChView = chView.NextChallengePoint;
				if (nexChView != null)
				{
					return CheckChallengePoint(nexChView);
				}
			}
			return challengeId;
		}
		return challengeId;
	}

	public bool IsDefaultData()
	{
		List<Challenge> fullChallenges = GetChallenges();

		// No challenges, or a single challenge with 0 points, counts as default progress.
		return fullChallenges.Count == 0 || (fullChallenges.Count == 1 && fullChallenges[0].Points == 0);
	}

	public void CalcWorldCompleteAndPerfect()
	{
		WorldCompleteNormal.Clear();
		WorldCompletePerfect.Clear();

		foreach (var challengeConfig in QuadaTix.Framework.MonoSingleton<Config>.Instance.AllChallengeConfigs)
		{
			int worldId = (int) challengeConfig.InsideWorld;

			// Each world starts as both complete and perfect, and any challenge in that world can
			// clear either flag.
			if (!WorldCompleteNormal.ContainsKey(worldId))
			{
				WorldCompleteNormal.Add(worldId, true);
				WorldCompletePerfect.Add(worldId, true);
			}

			int challengeID = challengeConfig.ChallengeID;
			var challenge = _storage.GetChallenge(challengeID);

			if (challenge == null)
			{
				WorldCompleteNormal[worldId] = false;
				WorldCompletePerfect[worldId] = false;
				continue;
			}

			// Fewer points than CorrectAnswers fails both flags; at least CorrectAnswers but fewer
			// than QuestionCount fails only perfect. For example, 7 points with 6 needed and 10
			// questions is complete but not perfect.
			if (challenge.Points < challengeConfig.CorrectAnswers)
			{
				WorldCompleteNormal[worldId] = false;
				WorldCompletePerfect[worldId] = false;
			}

			if (challenge.Points < challengeConfig.QuestionCount)
			{
				WorldCompletePerfect[worldId] = false;
			}
		}
	}

	public Challenge GetLatest()
	{
		return _storage.GetLatest();
	}

	public bool HasWorldComplete(int worldId)
	{
		// Computed once on demand; while the dictionaries hold data, later progress is not
		// reflected until CalcWorldCompleteAndPerfect runs again.
		if (WorldCompleteNormal.Count == 0)
		{
			CalcWorldCompleteAndPerfect();
		}

		return WorldCompleteNormal.ContainsKey(worldId) && WorldCompleteNormal[worldId];
	}
}
