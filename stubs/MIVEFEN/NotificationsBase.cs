// Stand-in for the studio library's local notifications base: records and logs what is scheduled or removed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal
{
	public class NotificationsBase<T> : MonoBehaviour where T : NotificationsBase<T>
	{
		public List<string> scheduled = new List<string>();

		protected void InitInternal()
		{
			Debug.Log("[Notifications] init");
		}

		protected void RemoveAll(bool includeShown)
		{
			scheduled.Clear();
			Debug.Log("[Notifications] removed all");
		}

		protected void SetRepeatingNotification(int id, DateTime date, long interval, string popupStatus, string title, string message)
		{
			string entry = id + ": " + date.ToString("yyyy-MM-dd HH:mm") + " every " + interval + " ms | " + popupStatus + " | " + title + " | " + message;
			scheduled.Add(entry);
			Debug.Log("[Notifications] scheduled " + entry);
		}
	}
}
