// Stand-in for Stan's Android Native: local notifications, kept in the scheduled list.
using System.Collections.Generic;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public List<(string title, string message, int seconds)> scheduled = new List<(string title, string message, int seconds)>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add((title, message, seconds));
		return scheduled.Count;
	}

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
	}
}
