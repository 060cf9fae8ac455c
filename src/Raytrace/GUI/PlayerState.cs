using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RayTrace.GUI
{
	/// <summary>
	/// The player's progress, kept as JSON in PlayerPrefs and saved on every change.
	/// </summary>
	public class PlayerState
	{
		[Serializable]
		public class Data
		{
			public bool BoughtNoAds;
			public string HintLevelId;
			public long HintTicks;
			public List<string> PassedLevels = new List<string>();

			public DateTime HintTimeStamp
			{
				get { return new DateTime(HintTicks, DateTimeKind.Utc); }
				set { HintTicks = value.Ticks; }
			}
		}

		const string Key = "PlayerState";
		Data _data;

		public string Json
		{
			get { return JsonUtility.ToJson(_data); }
			set
			{
				_data = JsonUtility.FromJson<Data>(value);
				PlayerPrefs.SetString(Key, Json);
			}
		}

		public static PlayerState Load()
		{
			return new PlayerState { Json = PlayerPrefs.GetString(Key, "{}") };
		}

		public T Get<T>(Func<Data, T> f)
		{
			return f(_data);
		}

		public void Set(Action<Data> a)
		{
			a(_data);
			PlayerPrefs.SetString(Key, Json);
		}

		public static void ClearState()
		{
			GameCore.Instance.PlayerState.Json = "{}";
		}

		/// <summary>
		/// A level counts once. When this pass reaches the count that opens the next box, that box's
		/// OnOpen fires after OnLevelPassed.
		/// </summary>
		public void PassCurrentLevel()
		{
			var level = GameCore.Instance.LevelLoader.CurrentLevel;
			var searchData = StaticLevelData.LevelData(level.PathId);
			var groups = StaticLevelData.Instance.LevelGroups;
			var nextBox = groups.ElementAtOrDefault(groups.IndexOf(searchData.Group) + 1);
			var wasLocked = nextBox != null && searchData.Locked(nextBox);
			Set(d =>
			{
				if (!d.PassedLevels.Contains(level.PathId)) d.PassedLevels.Add(level.PathId);
			});
			GameCore.Instance.OnLevelPassed.Invoke();
			if (wasLocked && !searchData.Locked(nextBox)) nextBox.OnOpen.Invoke();
		}
	}
}
