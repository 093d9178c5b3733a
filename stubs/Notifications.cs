// Stand-in for UTNotifications (local notifications): keeps the scheduled notifications and prints them.
using System.Collections.Generic;
using UnityEngine;
using UTNotifications.Developer.Storage;

namespace UTNotifications
{
	public class Manager
	{
		static Manager _instance;

		bool _initialized;
		ScheduledNotifications _scheduled = new ScheduledNotifications();

		public static Manager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new Manager();
				return _instance;
			}
		}

		public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
		{
			_initialized = true;
			return _initialized;
		}

		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
		{
			if (!_initialized)
			{
				Debug.Log("Notifications: not initialized, #" + id + " dropped");
				return;
			}
			_scheduled.byId[id] = new ScheduledNotification { triggerInSeconds = triggerInSeconds, title = title, text = text };
			Debug.Log("Notifications: #" + id + " in " + triggerInSeconds + " s: " + title + " - " + text);
		}
	}
}

namespace UTNotifications.Developer.Storage
{
	public class ScheduledNotification
	{
		public int triggerInSeconds;
		public string title;
		public string text;
	}

	// The scheduled notifications by id; a new one under the same id replaces the old one.
	public class ScheduledNotifications
	{
		public Dictionary<int, ScheduledNotification> byId = new Dictionary<int, ScheduledNotification>();
	}
}
