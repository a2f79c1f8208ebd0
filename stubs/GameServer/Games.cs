// Stand-in for the game's server: multiplayer games between two accounts, and spgame/end.
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>One player's side of a round.</summary>
sealed class Side
{
    public string State = "NONE";
    public int Favorite;
    public int Joker;
    public Dictionary<int, int> Answers = new Dictionary<int, int>();
}

/// <summary>Nine questions, three on each of the round's categories (topics of one world).</summary>
sealed class Round
{
    public int World;
    public List<int> Categories = new List<int>();
    public List<int> QuestionIds = new List<int>();
    public Side[] Sides = { null, new Side(), new Side() };
}

/// <summary>
/// A game between user 1 (who started it) and user 2. A defy waits in CREATED until user 2
/// accepts; a round both sides finished either ends the game or, on a draw, brings a new round.
/// </summary>
sealed class MpGame
{
    public string Id, User1, User2, Type, State;
    public DateTime Created = DateTime.Now, LastMove = DateTime.Now;
    public int[] GiveUp = new int[3], Collected = new int[3];
    public List<Round> Rounds = new List<Round>();

    public int Index(Account account) => account.Id == User1 ? 1 : account.Id == User2 ? 2 : 0;
}

/// <summary>The game/* endpoints and spgame/end.</summary>
static class Games
{
    const int GiveUpSeconds = 172800;
    const int WinRounds = 1;

    static bool Open(MpGame g) => g.State != "FINISHED";

    static IEnumerable<MpGame> Mine(State s, Account me) => s.Games.Values.Where(g => g.Index(me) > 0);

    static bool IsDefyFor(MpGame g, Account me) => g.Type == "DEFY" && g.State == "CREATED" && g.User2 == me.Id;

    static JsonArray Ids(IEnumerable<int> ids) => new JsonArray(ids.Select(id => (JsonNode)new JsonObject { ["id"] = id }).ToArray());

    static JsonObject Json(State s, MpGame g)
    {
        Round last = g.Rounds[^1];
        var game = new JsonObject
        {
            ["id"] = g.Id,
            ["user1"] = s.User(s.Find(g.User1), false),
            ["user2"] = g.User2 == null ? new JsonObject() : s.User(s.Find(g.User2), false),
            ["date_created"] = g.Created.ToString("yyyy-MM-dd HH:mm:ss"),
            ["secondRemaining"] = GiveUpSeconds - (int)(DateTime.Now - g.LastMove).TotalSeconds,
            ["state"] = g.State,
            ["type"] = g.Type,
            ["settings"] = new JsonObject { ["GRGT"] = GiveUpSeconds, ["GWNR"] = WinRounds, ["GRT"] = 10, ["GRBT"] = 0, ["GSR"] = 1, ["GSJG"] = 2, ["GSW"] = 0, ["GJTS"] = 10 },
            ["rounds"] = new JsonArray(g.Rounds.Select((round, i) => (JsonNode)new JsonObject
            {
                ["index"] = i, ["roundQuestions"] = Ids(round.QuestionIds), ["availableCategories"] = new JsonArray(round.Categories.Select(c => (JsonNode)c).ToArray()),
            }).ToArray()),
            ["questions"] = Questions.List(s, last.QuestionIds),
        };
        for (int u = 1; u <= 2; u++)
        {
            game["user_" + u + "_giveup"] = g.GiveUp[u];
            game["user_" + u + "_collected"] = g.Collected[u];
            game["roundsUser" + u] = new JsonArray(g.Rounds.Select((round, i) =>
            {
                Side side = round.Sides[u];
                var answers = side.Answers.Select(a => (JsonNode)new JsonObject { ["id"] = a.Key, ["answer"] = a.Value, ["joker_gambling"] = a.Key == side.Joker ? 1 : 0 });
                return (JsonNode)new JsonObject { ["index"] = i, ["answer_state"] = side.State, ["favorite_category"] = side.Favorite, ["roundQuestions"] = new JsonArray(answers.ToArray()) };
            }).ToArray());
        }
        return game;
    }

    /// <summary>A round in a random world: three questions on each of three of its topics, grouped.</summary>
    static Round NewRound(State s)
    {
        var round = new Round { World = s.Bank.Select(q => State.Int(q["category_id"])).Distinct().OrderBy(w => s.Rnd.Next()).First() };
        var inWorld = s.Bank.Where(q => State.Int(q["category_id"]) == round.World).ToList();
        round.Categories = inWorld.Select(q => State.Int(q["topic_id"])).Distinct().OrderBy(t => s.Rnd.Next()).Take(3).OrderBy(t => t).ToList();
        foreach (int topic in round.Categories)
            round.QuestionIds.AddRange(inWorld.Where(q => State.Int(q["topic_id"]) == topic).OrderBy(q => s.Rnd.Next()).Take(3).Select(q => State.Int(q["id"])));
        return round;
    }

    static JsonObject Reply(State s, Req r, MpGame g) => new JsonObject { ["game"] = Json(s, g), ["user"] = s.User(r.Me) };

    static MpGame Find(State s, Req r, string missingCode)
    {
        string id = r.Need("gameID", "MISSING_GAME_ID");
        return s.Games.GetValueOrDefault(id) ?? throw new Fail(missingCode);
    }

    static void CheckSlot(State s, Account me)
    {
        if (Mine(s, me).Count(g => Open(g) && !IsDefyFor(g, me)) >= State.Int(me.Profile["maxSlot"])) throw new Fail("YOU_NO_SLOT_AVAILABLE");
    }

    /// <summary>Field opponentID (optional): a defy to that account; without it a random other account.</summary>
    public static JsonObject New(State s, Req r)
    {
        string opponentId = r.Field("opponentID");
        Account opponent;
        if (opponentId != null)
        {
            if (opponentId == r.Me.Id) throw new Fail("DOUBLE_PERSONALITY");
            opponent = s.Find(opponentId) ?? throw new Fail("INVALID_OPPONENT");
            if (Mine(s, r.Me).Any(g => Open(g) && g.Type == "DEFY" && g.Index(opponent) > 0)) throw new Fail("ALREADY_DEFIED");
        }
        else
        {
            var others = s.Accounts.Where(a => a != r.Me).ToList();
            if (others.Count == 0) throw new Fail("INVALID_OPPONENT");
            opponent = others[s.Rnd.Next(others.Count)];
        }
        CheckSlot(s, r.Me);
        JsonObject profile = r.Me.Profile;
        int cost = profile["premium"]?.ToString() == "1" ? 0 : State.Int(profile[opponentId != null ? "spEnergyMultiplayerFriendCost" : "spEnergyMultiplayerCost"]);
        if (State.Int(profile["spEnergy"]) < cost) throw new Fail("NOT_ENOUGH_SP_ENERGY");
        profile["spEnergy"] = State.Int(profile["spEnergy"]) - cost;
        State.Refill(r.Me, "sp");
        var game = new MpGame { Id = "g" + ++s.LastGameId, User1 = r.Me.Id, User2 = opponent.Id, Type = opponentId != null ? "DEFY" : "NORMAL" };
        game.State = game.Type == "DEFY" ? "CREATED" : "IN_PROGRESS";
        game.Rounds.Add(NewRound(s));
        s.Games[game.Id] = game;
        return Reply(s, r, game);
    }

    static MpGame Defy(State s, Req r)
    {
        MpGame game = Find(s, r, "MISSING_GAME");
        if (!IsDefyFor(game, r.Me)) throw new Fail("DEFY_NOT_AVAILABLE");
        return game;
    }

    public static JsonObject DefyAccept(State s, Req r)
    {
        MpGame game = Defy(s, r);
        CheckSlot(s, r.Me);
        game.State = "IN_PROGRESS";
        game.LastMove = DateTime.Now;
        return Reply(s, r, game);
    }

    public static JsonObject DefyDecline(State s, Req r)
    {
        s.Games.Remove(Defy(s, r).Id);
        return new JsonObject();
    }

    /// <summary>The caller's side of the last round, when the caller may still play it.</summary>
    static Side Playing(State s, Req r, out MpGame game)
    {
        game = Find(s, r, "MISSING_GAME");
        int index = game.Index(r.Me);
        if (index == 0) throw new Fail("USER_NOT_IN_GAME");
        if (game.GiveUp[3 - index] != 0) throw new Fail("OPPONENT_GIVE_UP");
        if (index == 2 && game.State == "CREATED") throw new Fail("DEFY_NOT_AVAILABLE");
        Side side = game.Rounds[^1].Sides[index];
        if (!Open(game) || side.State == "FINISHED") throw new Fail("USER_CANT_PLAY");
        return side;
    }

    /// <summary>Fields gameID and categoryID (one of the last round's availableCategories).</summary>
    public static JsonObject SelectFavoriteCategory(State s, Req r)
    {
        Side side = Playing(s, r, out MpGame game);
        int category = r.NeedInt("categoryID", "MISSING_FAVORITE_CATEGORY_ID");
        if (!game.Rounds[^1].Categories.Contains(category)) throw new Fail("CANT_SELECT_CATEGORIES");
        side.Favorite = category;
        side.State = "STARTED";
        return new JsonObject();
    }

    /// <summary>
    /// Fields gameID, answers (JSON {questionId: answer}), jokerGamblingIdQuestion and currencies
    /// (JSON). Ends the caller's side of the round; when both sides are done the round is scored.
    /// </summary>
    public static JsonObject AnswerQuestions(State s, Req r)
    {
        Side side = Playing(s, r, out MpGame game);
        var answers = State.Parse(r.Need("answers", "MISSING_ANSWERS")) as JsonObject ?? throw new Fail("MISSING_ANSWERS");
        Round round = game.Rounds[^1];
        side.Answers = answers.Where(a => int.TryParse(a.Key, out int id) && round.QuestionIds.Contains(id)).ToDictionary(a => int.Parse(a.Key), a => State.Int(a.Value));
        side.Joker = int.TryParse(r.Field("jokerGamblingIdQuestion"), out int joker) ? joker : 0;
        side.State = "FINISHED";
        game.LastMove = DateTime.Now;
        if (State.Parse(r.Field("currencies") ?? "") is JsonObject currencies) r.Me.Rec["currencies"] = Achievements.Currencies(r.Me, currencies);
        int right = Score(s, side);
        var category = r.Me.Stats["categories"].AsObject();
        var stat = category["c_" + round.World] as JsonObject ?? new JsonObject { ["nbQuestionsRight"] = 0, ["nbQuestionsWrong"] = 0 };
        stat["nbQuestionsRight"] = State.Int(stat["nbQuestionsRight"]) + right;
        stat["nbQuestionsWrong"] = State.Int(stat["nbQuestionsWrong"]) + side.Answers.Count - right;
        category["c_" + round.World] = stat;
        s.AddStat(r.Me, "nbQuestionsRight", right);
        s.AddStat(r.Me, "nbQuestionsWrong", side.Answers.Count - right);
        if (round.Sides[1].State == "FINISHED" && round.Sides[2].State == "FINISHED") Settle(s, game);
        return new JsonObject { ["game"] = Json(s, game) };
    }

    static int Score(State s, Side side) => side.Answers.Count(a => State.Int(s.Question(a.Key)["right_answer"]) == a.Value);

    static void Settle(State s, MpGame game)
    {
        Account[] users = { null, s.Find(game.User1), s.Find(game.User2) };
        Round round = game.Rounds[^1];
        int first = Score(s, round.Sides[1]), second = Score(s, round.Sides[2]);
        for (int u = 1; u <= 2; u++)
        {
            int mine = u == 1 ? first : second, theirs = u == 1 ? second : first;
            s.AddStat(users[u], mine > theirs ? "nbRoundWin" : mine < theirs ? "nbRoundLose" : "nbRoundDraw", 1);
        }
        int[] wins = new int[3];
        foreach (Round done in game.Rounds)
        {
            int a = Score(s, done.Sides[1]), b = Score(s, done.Sides[2]);
            if (a != b) wins[a > b ? 1 : 2]++;
        }
        if (wins[1] < WinRounds && wins[2] < WinRounds)
        {
            game.Rounds.Add(NewRound(s));
            return;
        }
        game.State = "FINISHED";
        int winner = wins[1] >= WinRounds ? 1 : 2;
        s.AddStat(users[winner], "nbGameWin", 1);
        s.AddStat(users[3 - winner], "nbGameLose", 1);
        for (int u = 1; u <= 2; u++)
            users[u].Stats["nbRoundLongestGame"] = Math.Max(State.Int(users[u].Stats["nbRoundLongestGame"]), game.Rounds.Count);
    }

    /// <summary>Field gameID: the caller collects a finished game, which then leaves the caller's list.</summary>
    public static JsonObject Finish(State s, Req r)
    {
        MpGame game = Find(s, r, "MISSING_GAME");
        int index = game.Index(r.Me);
        if (index == 0) throw new Fail("USER_NOT_IN_GAME");
        if (Open(game)) throw new Fail("GAME_NOT_FINISHED");
        game.Collected[index] = 1;
        return new JsonObject();
    }

    /// <summary>Field gameID: the caller loses the game; the caller's side of the last round ends too.</summary>
    public static JsonObject GiveUp(State s, Req r)
    {
        MpGame game = Find(s, r, "MISSING_GAME");
        int index = game.Index(r.Me);
        if (index == 0) throw new Fail("USER_NOT_IN_GAME");
        if (!Open(game)) throw new Fail("GAME_ALREADY_FINISHED");
        game.GiveUp[index] = 1;
        game.Rounds[^1].Sides[index].State = "FINISHED";
        game.State = "FINISHED";
        s.AddStat(r.Me, "nbGameGiveUp", 1);
        string other = index == 1 ? game.User2 : game.User1;
        if (other != null) s.AddStat(s.Find(other), "nbGameWin", 1);
        return Reply(s, r, game);
    }

    /// <summary>
    /// Fields gameIDs[i] (optional): those games; else the caller's games not yet collected. "defies"
    /// holds the defies other accounts sent the caller that wait for an answer.
    /// </summary>
    public static JsonObject Get(State s, Req r)
    {
        var ids = r.Fields("gameIDs").Values.Where(id => !string.IsNullOrEmpty(id)).ToList();
        var games = ids.Count > 0
            ? ids.Select(id => s.Games.GetValueOrDefault(id)).Where(g => g != null && g.Index(r.Me) > 0)
            : Mine(s, r.Me).Where(g => g.Collected[g.Index(r.Me)] == 0 && !IsDefyFor(g, r.Me));
        return new JsonObject
        {
            ["games"] = new JsonArray(games.Select(g => (JsonNode)Json(s, g)).ToArray()),
            ["defies"] = new JsonArray(Mine(s, r.Me).Where(g => IsDefyFor(g, r.Me)).Select(g => (JsonNode)Json(s, g)).ToArray()),
        };
    }

    /// <summary>
    /// Fields data[currencies|challenges|profile/level], challengeId and freegame. Points gained on
    /// the challenges count for the leaderboards. A match that was not free costs its energy.
    /// </summary>
    public static JsonObject SpEnd(State s, Req r)
    {
        int id = r.NeedInt("challengeId", "MISSING_PARAMETERS");
        if (r.Field("freegame") != "1")
        {
            r.Me.Profile["spEnergy"] = State.Int(r.Me.Profile["spEnergy"]) - State.Int(r.Me.Profile["spEnergyConfigCost"]["SP_ENERGY_COST_" + id]);
            State.Refill(r.Me, "sp");
        }
        int before = ChallengePoints(r.Me);
        s.Apply(r.Me, r.Fields("data"), r);
        int gained = ChallengePoints(r.Me) - before;
        if (gained > 0) r.Me.Scores.Add((DateTime.UtcNow, gained));
        return new JsonObject { ["user"] = s.User(r.Me) };
    }

    /// <summary>The sum of "points" over the progression entries, each a JSON string {points,min,perfect}.</summary>
    static int ChallengePoints(Account account)
    {
        var progression = account.Rec["challenges"]["progression"] as JsonObject;
        return progression == null ? 0 : progression.Sum(p => State.Int((State.Parse(p.Value?.ToString() ?? "") as JsonObject)?["points"]));
    }
}
