/*
 * Holds serializable data for boxes of levels and the view for one level slot. LevelSlotView shows
 * a level's menu number and raises bool events for whether it is the current level and whether it
 * is complete. Its Load method loads that level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RayTrace.GUI
{
    [Serializable]
    public class LevelGroup
    {
        [HideInInspector]
        public string FolderNameId;
        public List<LevelScene> Levels;
        public int CountToUnlockNextBox = 20;

        public UnityEvent OnOpen = new UnityEvent();
    }

    [Serializable]
    public class LevelScene
    {
        [HideInInspector]
        public string SerializedName;
        [HideInInspector]
        public string PathId;
        [HideInInspector]
        public int BuildIndex;
        public int MenuIndex;
    }

    public class LevelSlotView : MonoBehaviour
    {
        public Text[] Texts;
        private LevelScene _data;

        public BoolEvent CurrentLevel = new BoolEvent();
        public BoolEvent LevelComplete = new BoolEvent();
        public void Init(LevelScene boxLevel, StaticLevelData.SearchData searchData)
        {
            _data = boxLevel;
            // Reference comparison: true only if the loader's current level is this same
            // LevelScene object.
            CurrentLevel.Invoke(GameCore.Instance.LevelLoader.CurrentLevel == _data);
            LevelComplete.Invoke(searchData.Complete(_data));
            foreach (var text in Texts)
            {
                text.text = boxLevel.MenuIndex.ToString();
            }
        }

        public void Load()
        {
            GameCore.Instance.LevelLoader.Load(_data);
            // Setting ChooseLevels after the load call keeps the box menu shown and hides the
            // mirrors.
            GameCore.Instance.GuiManager.State = GuiManager.StateEnum.ChooseLevels;
        }
    }
}
