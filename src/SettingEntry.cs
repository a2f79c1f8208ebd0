/*
 * Serializable record of a World, a ChallengePointView and NeededLevel, which defaults to 2.
 */
using System;

[Serializable]
public class SettingEntry {
    public World World;
    public ChallengePointView FirstChallengePoint;
    public int NeededLevel = 2;
}
