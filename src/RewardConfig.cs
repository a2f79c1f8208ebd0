/*
 * Editor asset linking a reward type to a prefab.
 */
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "New ResourceConfig", menuName = "RewardConfig")]
public class RewardConfig : ScriptableObject
{
    public RewardType   RewardType;
    public GameObject   Prefab;
}
