/*
 * Holds a fixed, process-wide table of achievement definitions and looks them up by id. The static
 * initialiser builds the table once, chaining setters on fresh AchievementObject instances so each
 * entry carries an id, an image key and an Android achievement id. Callers use getAchievement to
 * go from an id to its entry. The scan returns the first match, and a miss yields a new, default
 * AchievementObject rather than null. The list is public and mutable, so any code that adds,
 * removes or reorders entries changes what every later lookup sees.
 */
using System.Collections.Generic;

/// <summary>
/// Static-only holder with no instance state, so every caller shares the same achievements list.
/// </summary>
public static class AchievementConfig
{
    /// <summary>
    /// Twenty-six entries in fixed order: one each for using a joker, collecting avatars,
    /// collecting banners, finishing the game and finishing it perfectly; tiers of five for photos,
    /// won challenges and perfect challenges; and three per world for completion and perfect
    /// completion. The element stored is whatever the last setter in each chain returns. The id
    /// strings are the keys getAchievement matches, so renaming one breaks every lookup that still
    /// passes the old text.
    /// </summary>
    public static List<AchievementObject> achievements
        = new List<AchievementObject>
    {
            new AchievementObject()
                .setId("UserAchievementUseJoker1")
                .setImage("FirstAid")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_USE_JOKER_1>"),

            new AchievementObject()
                .setId("UserAchievementCollectAvatars1")
                .setImage("Spirit")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_AVATARS_1>"),

            new AchievementObject()
                .setId("UserAchievementCollectBanners1")
                .setImage("Banner")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_BANNERS_1>"),

            new AchievementObject()
                .setId("UserAchievementCollectPhotos1")
                .setImage("Photo01")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_PHOTOS_1>"),

            new AchievementObject()
                .setId("UserAchievementCollectPhotos2")
                .setImage("Photo02")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_PHOTOS_2>"),

            new AchievementObject()
                .setId("UserAchievementCollectPhotos3")
                .setImage("Photo03")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_PHOTOS_3>"),

            new AchievementObject()
                .setId("UserAchievementCollectPhotos4")
                .setImage("Photo04")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_PHOTOS_4>"),

            new AchievementObject()
                .setId("UserAchievementCollectPhotos5")
                .setImage("Photo05")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COLLECT_PHOTOS_5>"),

            new AchievementObject()
                .setId("UserAchievementCompleteGame1")
                .setImage("FirstJourneyCompleted")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_GAME_1>"),

            new AchievementObject()
                .setId("UserAchievementCompleteGamePerfect1")
                .setImage("FirstJourneyMastered")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_GAME_PERFECT_1>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorld1")
                .setImage("BluePlanetScout")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_1>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorld2")
                .setImage("JungleScout")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_2>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorld3")
                .setImage("GrasslandScout")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_3>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorldPerfect1")
                .setImage("BluePlanetExpert")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_PERFECT_1>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorldPerfect2")
                .setImage("JungleExpert")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_PERFECT_2>"),

            new AchievementObject()
                .setId("UserAchievementCompleteWorldPerfect3")
                .setImage("GrasslandExpert")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_COMPLETE_WORLD_PERFECT_3>"),

            new AchievementObject()
                .setId("UserAchievementWinChallenges1")
                .setImage("GettingIt01")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_1>"),

            new AchievementObject()
                .setId("UserAchievementWinChallenges2")
                .setImage("GettingIt02")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_2>"),

            new AchievementObject()
                .setId("UserAchievementWinChallenges3")
                .setImage("GettingIt03")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_3>"),

            new AchievementObject()
                .setId("UserAchievementWinChallenges4")
                .setImage("GettingIt04")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_4>"),

            new AchievementObject()
                .setId("UserAchievementWinChallenges5")
                .setImage("GettingIt05")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_5>"),

            new AchievementObject()
                .setId("UserAchievementWinChallengesPerfect1")
                .setImage("Perfect01")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_PERFECT_1>"),

            new AchievementObject()
                .setId("UserAchievementWinChallengesPerfect2")
                .setImage("Perfect02")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_PERFECT_2>"),

            new AchievementObject()
                .setId("UserAchievementWinChallengesPerfect3")
                .setImage("Perfect03")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_PERFECT_3>"),

            new AchievementObject()
                .setId("UserAchievementWinChallengesPerfect4")
                .setImage("Perfect04")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_PERFECT_4>"),

            new AchievementObject()
                .setId("UserAchievementWinChallengesPerfect5")
                .setImage("Perfect05")
                .setAndroidId("<ANDROID_ACHIEVEMENT_ID_WIN_CHALLENGES_PERFECT_5>")
    };
        
    /// <summary>
    /// Linear scan in list order whose cost grows with the list length; if two entries share an id,
    /// the earlier one wins.
    /// </summary>
    public static AchievementObject getAchievement (string achievementId) {
        foreach (AchievementObject a in achievements) {
            // Plain equality on id, so near-miss spellings of an id do not match.
            if (a.id == achievementId) {
                return a;
            }
        }
        // On a miss a fresh default object is returned, so callers never receive null but must
        // inspect its fields to tell a miss from a hit; for example, getAchievement("Unknown")
        // yields an object whose id was never set by any setter.
        return new AchievementObject();
    }
}
