/*
 * Keeps a running count per achievement type in PlayerPrefs and reports each listed achievement of
 * that type to the social platform as a percentage of its steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel;

public class AchievementsManager : Singleton<AchievementsManager>
{
    public enum AchievementsType
    {
        BuyACar,
        SwitchGear,
        TakeDamage,
        BuyIAP,
        ParkCar
    }

    [Serializable]
    public class Achievement
    {
        public AchievementsType type;
        public string id;
        public int steps = 1;
    }

    public List<Achievement> achievements = new List<Achievement>();

    // Adds the steps to the type's progress and reports each of its achievements as a percentage of its steps.
    public void ProgressAchievement(AchievementsType type, int amount = 1)
    {
        // The count is stored under a key such as "AchievementParkCar", so progress adds up across
        // runs instead of starting over.
        int progress = PlayerPrefs.GetInt("Achievement" + type, 0) + amount;
        PlayerPrefs.SetInt("Achievement" + type, progress);
        foreach (Achievement achievement in achievements)
        {
            if (achievement.type == type)
            {
                // With steps 5 and a count of 3 this reports 60; counts past the steps stay at
                // 100.
                Social.ReportProgress(achievement.id, Math.Min(100.0, progress * 100.0 / achievement.steps), null);
            }
        }
    }
}
