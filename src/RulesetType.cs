/// <summary>
/// Two members: None (0) and StandardRuleset (1).
/// </summary>
public enum RulesetType
{
    None,
    StandardRuleset
}
