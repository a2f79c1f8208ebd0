/*
 * Describes one challenge as a ScriptableObject asset made from the editor menu: its id, topics,
 * world and ruleset, plus tuning numbers that default to seven questions, four correct answers,
 * difficulty one and ten per question, with values saved on an asset taking precedence.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "New ChallengeConfig", menuName = "ChallengeConfig")]
public class ChallengeConfig : ScriptableObject
{
    public int              ChallengeID;
    public List<Topic>      TopicList;
    public World            InsideWorld;
    
    [Header("Condition")]
    public World            World;
    public RulesetType      RulesetType;
    
    // --- Runtimes ---
    public ChallengePointView ChallengePointView    { get; set; }
    public int              NeededSpEnergy          { get; set; }
    
    [Header("Config")]
    public int              QuestionCount           = 7;
    public int              CorrectAnswers          = 4;
    public int              Difficulty              = 1;
    public int              TimePerQuestion         = 10;
    
    /// <summary>
    /// Casts each Topic to its int value in list order; an empty list gives an empty result.
    /// </summary>
    public List<int> GetTopicIds() {
        var topics = new List<int>();
        for (int i = 0; i < TopicList.Count; i++) {
            topics.Add((int) TopicList[i]);
        }
        return topics;
    }
}
