/// <summary>
/// Abstract base holding a Game, with a factory that builds a subclass from a RulesetType value.
/// </summary>
public abstract class Ruleset
{
    public Game Game { get; set; }

    protected Ruleset()
    {
    }


    public static Ruleset create(RulesetType rulesetType)
    {
        if (rulesetType == RulesetType.None)
        {
            UnityEngine.Debug.LogWarning("Tried to create a Ruleset with RulesetType=None");
            return null;
        }

        // The enum member's name, not its number, goes to CreateInstance as a string.
        return QuadaTix.Framework.CodeHelper.CreateInstance<Ruleset>(rulesetType.ToString());
    }


    public abstract bool IsEnded();
}
