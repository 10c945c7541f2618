/*
 * Schedules and clears device-local prize reminders around the app's lifecycle. Pending
 * notifications are cancelled on Awake and on resume, and rescheduled on pause or quit through
 * ShowNotifications. That method reads the next prize time from PlayerStatus, clears earlier
 * notifications and posts one per configured offset, with title and message text looked up by
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotificationsManager : Singleton<LocalNotificationsManager>
{
    [SerializeField]
    private List<int> millisToShowNotification;

    [SerializeField]
    private int notificationsDelayWhenPrizeTimePassed;

	private void Awake ()
	{
		CancelAllNotifications();

	}

	public void CancelAllNotifications()
	{
		LocalNotifications.CancelAll();
	}

	public void OnApplicationQuit()
    {
        ShowNotifications();
    }

	public void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			ShowNotifications();
		}
        else
        {
            CancelAllNotifications();
        }
	}

	public void ShowNotifications()
	{
		// Nothing is scheduled while either stored prize time is the string "0", so DateTime.Parse
		// below never receives it.
		if (PlayerStatus.GetLastPrizeTime() == "0")
			return;
		if (PlayerStatus.GetNextPrizeTime()=="0")
			return;

		CancelAllNotifications();

		// Example: a prize due in 90 seconds gives 90000; one that came due 5 seconds ago gives
		// about -5000.
		int millisFromNextPrizeAvailable = (int)DateTime.Parse(PlayerStatus.GetNextPrizeTime()).Subtract(DateTime.Now).TotalMilliseconds;
		int notificationsDelay = 0;

		if (millisFromNextPrizeAvailable < 0)
		{
			notificationsDelay += notificationsDelayWhenPrizeTimePassed;
		}

		int i = 0;
        foreach (int milliseconds in millisToShowNotification)
        {
            // Overdue prize: each offset counts from now plus the configured delay; otherwise from
            // the prize time, e.g. offset 3600000 with 90000 remaining fires at 3690000 ms.
            if (millisFromNextPrizeAvailable < 0)
            {
                // The counter picks the text keys, so the entries read NOTIFICATION_PRIZE_TITLE_0,
                // _1 and onward.
                LocalNotifications.ShowNotification(StringTable.GetText ("NOTIFICATION_PRIZE_TITLE_{0}".Replace ("{0}", i.ToString ())),
                    StringTable.GetText("NOTIFICATION_PRIZE_MSG_{0}".Replace("{0}", i.ToString())),
                    milliseconds + notificationsDelay,
                    milliseconds + notificationsDelay);
				i++;
            }
            else

            {
                LocalNotifications.ShowNotification(StringTable.GetText("NOTIFICATION_PRIZE_TITLE_{0}".Replace("{0}", i.ToString())),
                    StringTable.GetText("NOTIFICATION_PRIZE_MSG_{0}".Replace("{0}", i.ToString())),
                    milliseconds + millisFromNextPrizeAvailable,
                    milliseconds + millisFromNextPrizeAvailable);
                i++;
            }
        }
    }
}
