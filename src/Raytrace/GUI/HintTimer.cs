/*
 * Gates the hint buttons behind a cooldown or a rewarded ad. With BoughtNoAds set, a stored hint
 * time stamp plus HintTimeoutSeconds gives an end time. Two coroutines then show the remaining
 * time as text and as a radial fill. The buttons unlock when the time runs out or when the hint
 * already belongs to the current level. Without it, a persisted HintUsed flag, set by UseHint and
 * cleared by the ad reward, decides between the ad button and the timer area.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RayTrace.GUI
{
	public class HintTimer : MonoBehaviour
	{
		public Button ShowAdBtn;
		public Button HintBtn0;
		public Button HintBtn1;
		public Image CountdownTimer;
		public GameObject Root;
		public GameObject TimerRoot;
		public Text _timerText;
		DateTime _endTime;

		bool BoughtNoAds { get { return GameCore.Instance.PlayerState.Get(s => s.BoughtNoAds); } }

		public void Ad()
		{
			// After a hint is used, the ad button replaces the timer area until a rewarded video
			// finishes.
			var ad = GameCore.PlayerPrefsHelper.HintUsed;
			ShowAdBtn.gameObject.SetActive(ad);
			TimerRoot.SetActive(!ad);
			if (!ad)
			{
				VisualsEnabled = true;
			}
		}

		void OnEnable()
		{
			Init();
		}

		public void Init()
		{
			// Stops any running countdown, so re-enabling does not start duplicate coroutines.
			StopAllCoroutines();
			if (BoughtNoAds)
			{
				CacheEndTime();
				VisualsEnabled = true;
				// No countdown starts when the hint already belongs to this level or the cooldown
				// has ended.
				if (HintEnabled()) return;
				StartCoroutine(Countdown());
				StartCoroutine(SmoothRadialCountdown());
			}
			else
			{
				Ad();
			}
		}

		public void WatchAd()
		{
			Debug.Log("HintTimerWatchAd");
			// The reward is granted once the Java side reports the video watched to the end.
			GameCore.Instance.AdManager.OnFinished.AddListener(OnRewardVideoFinished);
			var mainActivity = new AndroidJavaObject("com.renrovan.gxzz.vivo.MainActivity");
			mainActivity.CallStatic("watchad");
		}
		public void OnRewardVideoFinished()
		{
			GameCore.PlayerPrefsHelper.HintUsed = false;
			Ad();
			// Unsubscribes after one reward, so one watched video clears HintUsed once.
			GameCore.Instance.AdManager.OnFinished.RemoveListener(OnRewardVideoFinished);
			
		}
		IEnumerator SmoothRadialCountdown()
		{
			var time = ResourceManager.Toolbox.HintTimeoutSeconds;
			while (TimerActive)
			{
				// Remaining time over timeout; e.g. 30 s left of 120 gives 0.25, falling toward 0
				// as the timer ends.
				CountdownTimer.fillAmount = (float)(Subtracted.TotalSeconds / time);
				yield return new WaitForEndOfFrame();
			}
		}

		IEnumerator Countdown()
		{
			// Buttons are locked for the whole loop and unlocked when the timer runs out.
			VisualsEnabled = false;
			while (TimerActive)
			{
				var time = Subtracted;
				// Shows minutes and seconds padded to two digits, e.g. 125 s left shows "02:05".
				_timerText.text = string.Format("{0}:{1}", time.Minutes.ToString("D2"), time.Seconds.ToString("D2"));
				yield return new WaitForSeconds(1);
				Debug.Log("_timerText"+_timerText);

			}
			VisualsEnabled = true;
		}


		public bool VisualsEnabled
		{
			set
			{
				// True hides Root and makes both hint buttons clickable.
				Root.SetActive(!value);
				HintBtn0.interactable = value;
				HintBtn1.interactable = value;
			}
		}

		public bool HintEnabled()
		{
			if (string.IsNullOrEmpty(CurrentLevelPathId)) return false;
			var hid = GameCore.Instance.PlayerState.Get(d => d.HintLevelId);
			// Case-insensitive match of the stored hint level against the current level means the
			// hint is already unlocked here.
			var compare = StringComparer.InvariantCultureIgnoreCase.Compare(hid, CurrentLevelPathId);
			if (compare == 0) { return true; }
			return !TimerActive;
		}

		static string CurrentLevelPathId
		{
			get
			{
				return GameCore.Instance.LevelLoader.CurrentLevel != null
					? GameCore.Instance.LevelLoader.CurrentLevel.PathId
					: null;
			}
		}

		public void UseHint()
		{
			string levelHintId = GameCore.Instance.PlayerState.Get(d => d.HintLevelId);
			// Using a hint again on the same level changes nothing.
			if (StringComparer.InvariantCultureIgnoreCase.Equals(GameCore.Instance.LevelLoader.CurrentLevel.PathId, levelHintId))
			{
				return;
			}
			GameCore.PlayerPrefsHelper.HintUsed = true;
			GameCore.Instance.PlayerState.Set(d =>
			{
				d.HintLevelId = CurrentLevelPathId;
				d.HintTimeStamp = DateTime.UtcNow;
			});
			if (BoughtNoAds)
			{
				// With no ads bought, the stamp is refreshed when the next level starts loading,
				// so the cooldown counts from that moment.
				GameCore.Instance.LevelLoader.OnLevelLoadStarted.AddListener(UpdateTimeAndUnsubscribe);
			}
		}

		void UpdateTimeAndUnsubscribe()
		{
			GameCore.Instance.PlayerState.Set(d => d.HintTimeStamp = DateTime.UtcNow);
			// Unsubscribes itself, so only the first load after UseHint resets the stamp.
			GameCore.Instance.LevelLoader.OnLevelLoadStarted.RemoveListener(UpdateTimeAndUnsubscribe);
			CacheEndTime();
		}

		bool TimerActive
		{
			get { return Subtracted.TotalSeconds > 0; }
		}

		TimeSpan Subtracted
		{
			get { return _endTime.Subtract(DateTime.UtcNow); }
		}

		public void ResetEndTime()
		{
			// With MinValue stored, the end time lies far in the past, so TimerActive is false and
			// hints are available at once.
			_endTime = DateTime.MinValue;
			GameCore.Instance.PlayerState.Set(d => d.HintTimeStamp = _endTime);
		}

		void CacheEndTime()
		{
			// End time is the stored stamp plus the timeout; e.g. a stamp of 10:00:00 with 300 s
			// gives 10:05:00.
			_endTime = GameCore.Instance.PlayerState.Get(d => d.HintTimeStamp).AddSeconds(ResourceManager.Toolbox.HintTimeoutSeconds);
		}
	}
}
