/*
 * Serializable pair of a ResourceType and an integer Amount, editable by Unity.
 */
using System;

[Serializable]
public class ResourceEntry {
    public ResourceType ResourceType;
    public int Amount;
}
