/*
 * Editor asset giving one resource type its display name and sprite.
 */
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "New ResourceConfig", menuName = "ResourceConfig")]
public class ResourceConfig : ScriptableObject
{
    public ResourceType ResourceType;
    public string       Name;
    public Sprite       Sprite;
}
