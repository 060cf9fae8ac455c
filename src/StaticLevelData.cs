using System;
using System.Collections.Generic;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;

/// <summary>
/// The boxes of levels, read once from Resources/StaticLevelData.json.
/// </summary>
[Serializable]
public class StaticLevelData
{
    public List<LevelGroup> LevelGroups;

    private static StaticLevelData _instance;

    public static StaticLevelData Instance
    {
        get { return _instance ?? (_instance = JsonUtility.FromJson<StaticLevelData>(Resources.Load<TextAsset>("StaticLevelData").text)); }
    }

    public static SearchData LevelData(string pathId)
    {
        return new SearchData { Group = Instance.LevelGroups.FirstOrDefault(g => g.Levels.Any(l => l.PathId == pathId)) };
    }

    /// <summary>
    /// The box a level stands in, and the player's progress through the boxes.
    /// </summary>
    public class SearchData
    {
        public LevelGroup Group;

        public bool Complete(LevelScene level)
        {
            return GameCore.Instance.PlayerState.Get(d => d.PassedLevels).Contains(level.PathId);
        }

        public int PassedCount(LevelGroup box)
        {
            return box.Levels.Count(Complete);
        }

        /// <summary>
        /// The first box is always open; another is locked while the box before it has fewer
        /// passed levels than its CountToUnlockNextBox.
        /// </summary>
        public bool Locked(LevelGroup box)
        {
            var index = Instance.LevelGroups.IndexOf(box);
            if (index <= 0) return false;
            var previous = Instance.LevelGroups[index - 1];
            return PassedCount(previous) < previous.CountToUnlockNextBox;
        }
    }
}
