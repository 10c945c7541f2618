// Stand-in for the local notifications bridge (a native plugin): notifications are printed and kept in a list.
using System;
using System.Collections.Generic;

public static class LocalNotifications
{
	public class Scheduled
	{
		public string title;
		public string message;
		public int delayMs;
		public int otherMs;   // the second int the caller passes (the same value as delayMs there)

		public Scheduled(string title, string message, int delayMs, int otherMs)
		{
			this.title = title;
			this.message = message;
			this.delayMs = delayMs;
			this.otherMs = otherMs;
		}
	}

	public static List<Scheduled> ScheduledList = new List<Scheduled>();

	public static void ShowNotification(string title, string message, int delayMs, int otherMs)
	{
		ScheduledList.Add(new Scheduled(title, message, delayMs, otherMs));
		Console.WriteLine("[notify] " + title + " | " + message + " | " + delayMs);
	}

	public static void CancelAll()
	{
		ScheduledList.Clear();
		Console.WriteLine("[notify] cancel all");
	}
}
