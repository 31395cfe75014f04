// Stand-in for the studio library's rater base: shows the window when allowed and not yet rated, remembers a rating in PlayerPrefs.
using System;
using UnityEngine;

namespace MIVEFEN.Rater.Standard
{
	public abstract class StandardRaterBase<T> where T : StandardRaterBase<T>, new()
	{
		const string RatedKey = "RaterRated";

		static T instance;

		Func<int> session;
		Func<int> gameCounter;
		Func<int> gameBalance;
		Func<int> wonInARow;
		Func<bool> canShow;
		Action showWindow;
		Action<string, string> report;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}

		public abstract void Init();

		protected void Init(Func<int> session, Func<int> gameCounter, Func<int> gameBalance, Func<int> wonInARow, Func<bool> canShow, Action showWindow)
		{
			this.session = session;
			this.gameCounter = gameCounter;
			this.gameBalance = gameBalance;
			this.wonInARow = wonInARow;
			this.canShow = canShow;
			this.showWindow = showWindow;
			Debug.Log("[Rater] init, " + GetDebugString());
		}

		protected void SetAnalyticsAction(Action<string, string> report)
		{
			this.report = report;
		}

		public void Show(string trigger)
		{
			string result = GetDebugResultForTrigger(trigger);
			Debug.Log("[Rater] " + trigger + ": " + result);
			if (result == "show")
			{
				showWindow();
			}
		}

		public void HighAction()
		{
			Rated("high");
		}

		public void LowAction()
		{
			Rated("low");
		}

		public void NoAction()
		{
			Debug.Log("[Rater] later");
			Report("later");
		}

		void Rated(string rating)
		{
			PlayerPrefs.SetInt(RatedKey, 1);
			PlayerPrefs.Save();
			Debug.Log("[Rater] rated " + rating);
			Report(rating);
		}

		void Report(string action)
		{
			if (report != null)
			{
				report("rater", action);
			}
		}

		public string GetDebugResultForTrigger(string trigger)
		{
			if (canShow == null)
			{
				return "not initialised";
			}
			if (PlayerPrefs.GetInt(RatedKey, 0) == 1)
			{
				return "already rated";
			}
			if (!canShow())
			{
				return "window unavailable";
			}
			return "show";
		}

		public string GetDebugString()
		{
			return "session: " + session() + ", games: " + gameCounter() + ", balance: " + gameBalance() + ", won in a row: " + wonInARow() + ", rated: " + (PlayerPrefs.GetInt(RatedKey, 0) == 1);
		}
	}
}
