/// <summary>
/// Ends once CurrentQuestionIndex equals the game's question count.
/// </summary>
public class StandardRuleset : Ruleset
{
    public StandardRuleset() { }

    public override bool IsEnded()
    {
        if (Game.CurrentQuestionIndex == Game.Questions.Count)
            return true;
        return false;
    }
}
