/*
 * Switches a menu between a grid of box views and a page of level slots by toggling the two root
 * objects, so only one is visible at a time. Awake collects the child views once and prepares one
 * box per level group. ShowBoxes and ShowLevels then refresh the visible views with completion
 * data looked up from the current level's PathId. Enabling the component always lands on the box
 * grid.
 */
using System.Linq;
using RayTrace;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;

public class BoxesGrid : MonoBehaviour
{
	public GameObject BoxRoot;
	public GameObject LevelRoot;
	/// <summary>
	/// Filled in Awake from children, inactive ones included, then trimmed to the number of level
	/// groups.
	/// </summary>
	private BoxView2[] _boxes;
	private LevelSlotView[] _levels;



	public enum StateEnum
	{
		Boxes,
		Levels
	}
	public void ShowBoxes()
	{
		Debug.Log("ShowBoxes");
		var pStringClass = new AndroidJavaObject("com.renrovan.gxzz.vivo.PString");
		pStringClass.CallStatic("chaping");
		LevelRoot.SetActive(false);
		BoxRoot.SetActive(true);

		// Looked up on each showing, so boxes reflect progress made since the last time the grid
		// was shown.
		var searchData = StaticLevelData.LevelData(GameCore.Instance.LevelLoader.CurrentLevel.PathId);
		foreach (var view in _boxes)
		{
			view.Init(searchData);
		}
		Analytics.CustomEvent(AnalyticsHelper.ShowBoxes);
	}

	public void ShowLevels(LevelGroup box)
	{
		Debug.Log("ShowLevels");
		var pStringClass = new AndroidJavaObject("com.renrovan.gxzz.vivo.PString");
		pStringClass.CallStatic("adkaiguankongzhi", 8);
		BoxRoot.SetActive(false);
		LevelRoot.SetActive(true);
		
		
		var searchData = StaticLevelData.LevelData(GameCore.Instance.LevelLoader.CurrentLevel.PathId);
		var slotsCount = _levels.Length;
		var levelsCount = box.Levels.Count;
		// Slots past the box's level count are hidden; e.g. 24 slots and 20 levels leaves slots 20
		// to 23 inactive. Levels past the last slot get no slot.
		for (var i = 0; i < slotsCount; i++)
		{
			var active = i < levelsCount;
			_levels[i].gameObject.SetActive(active);
			if (active)
			{
				_levels[i].Init(box.Levels[i], searchData);
			}
		}

		Analytics.CustomEvent(AnalyticsHelper.ShowLevels);
	}

	/// <summary>
	/// On first activation OnEnable runs after Awake, so _boxes is already filled here.
	/// </summary>
	void OnEnable()
	{
		ShowBoxes();
	}

	void Awake()
	{
		_boxes = BoxRoot.GetComponentsInChildren<BoxView2>(true);
		_levels = LevelRoot.GetComponentsInChildren<LevelSlotView>(true);
		var levelGroups = StaticLevelData.Instance.LevelGroups;
		// Boxes with no matching group are hidden before the array is cut to the group count, so
		// they stay hidden afterwards.
		for (var i = levelGroups.Count; i < _boxes.Length; i++)
		{
			_boxes[i].gameObject.SetActive(false);
		}
		_boxes = _boxes.Take(levelGroups.Count).ToArray();
		for (var i = 0; i < _boxes.Length; i++)
		{
			var active = i < levelGroups.Count;
			_boxes[i].gameObject.SetActive(active);
			if (active)
			{
				_boxes[i].PreInit(levelGroups[i]);
			}
		}
	}
}
