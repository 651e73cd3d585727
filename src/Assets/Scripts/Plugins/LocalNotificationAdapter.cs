/*
 * Schedules Android local notifications for a free gift and for new quests. The Schedule and
 * Cancel methods only store a target UTC time in DeviceData. Real notifications are built only
 * when the app pauses or quits, and every pending one is cancelled at Awake and on resume. Each
 * stored time grows into a series of notifications at the day offsets in notificationInDays.
 * Notification IDs are numbered in sequence from 1: gift notifications first, then quest
 * notifications.
 */
using System.Collections.Generic;

using SA.Common.Pattern;
using System;
using UnityEngine;

namespace JalvoVio
{
    public class LocalNotificationAdapter : Singleton<LocalNotificationAdapter>
    {
        /// <summary>
        /// All delays are in seconds; DAY is 86400.
        /// </summary>
        private const int SEC = 1;
        private const int MIN = 60;
        private const int HOUR = 3600;
        private const int DAY = 3600 * 24;

        [SerializeField]
        string notificationTitle;

        [SerializeField]
        string freeGiftNotifivationText;

        [SerializeField]
        string newQuestsNotificationText;

        /// <summary>
        /// Six day offsets, so each future event produces six notifications.
        /// </summary>
        readonly List<int> notificationInDays = new List<int>() { 1, 2, 3, 5, 7, 14 };

        AndroidNotificationManager notificationManager;

        /// <summary>
        /// Clearing everything on launch keeps notifications scheduled at the last pause from
        /// firing while the game is running.
        /// </summary>
        void Awake()
        {
            base.Awake();
            notificationManager = AndroidNotificationManager.Instance;
            AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();
            AndroidNotificationManager.Instance.CancelAllLocalNotifications();
        }

        void Start()
        {
            InitizeNotification();
        }

        public void InitizeNotification()
        {
        }

        public void ScheduleFreeGiftNotification(int inSeconds)
        {
            DeviceData.FreeGiftNotificationTime = DateTime.UtcNow.AddSeconds(inSeconds);
        }

        public void ScheduleNewQuestsNotification(int inSeconds)
        {
            DeviceData.NewQuestsNotificationTime = DateTime.UtcNow.AddSeconds(inSeconds);
        }

        public void CancelNewQuestsNotification()
        {
            // Sets the time one day back, so RefreshNotification skips it. DateTime.Now is local
            // time, but subtracting a day still lands before DateTime.UtcNow for any UTC offset up
            // to +14 hours.
            DeviceData.NewQuestsNotificationTime = DateTime.Now - new TimeSpan(1, 0, 0, 0);
        }


        public void OnApplicationQuit()
        {
            UpdateNotification();
        }
        
        /// <summary>
        /// Pausing rebuilds the notification set; resuming (pausing false) cancels it again.
        /// </summary>
        public void OnApplicationPause(bool pausing)
        {
            if (pausing)
            {
                UpdateNotification();
            }
            else
            {
                AndroidNotificationManager.Instance.CancelAllLocalNotifications();
            }
        }

        /// <summary>
        /// Quest IDs continue after the last gift ID. Example: with a future gift time, gifts use
        /// IDs 1–6, the method returns 6, and quests use IDs 7–12. If the gift time has passed,
        /// quests start at 2.
        /// </summary>
        void UpdateNotification()
        {
            notificationManager.CancelAllLocalNotifications();
            int index = RefreshNotification(1, DeviceData.FreeGiftNotificationTime, freeGiftNotifivationText);
            RefreshNotification(index + 1, DeviceData.NewQuestsNotificationTime, newQuestsNotificationText);
        }

        /// <summary>
        /// Returns the last ID it used, or startNotificationIndex unchanged when the time has
        /// passed.
        /// </summary>
        int RefreshNotification(int startNotificationIndex, DateTime notificationTime, string text)
        {
            if (notificationTime < DateTime.UtcNow)
            {
                Debug.Log("not initialized");
                return startNotificationIndex;
            }

            int index = startNotificationIndex;
            var seconds = (int)(notificationTime - DateTime.UtcNow).TotalSeconds;


            var notifTimes = new List<int>();

            var notif = new List<int>(notificationInDays);
            
            // Example: seconds 3600 gives 3600, 3600+86400, 3600+2·86400, 3600+4·86400,
            // 3600+6·86400 and 3600+13·86400. A time 10 seconds away or less switches to whole
            // days instead: 86400, 172800, and so on.
            if (seconds > 10)
            {
                notif.ForEach(v => { notifTimes.Add(seconds + (v - 1) * DAY); });
            }
            else
            {
                notif.ForEach(v => { notifTimes.Add(v * DAY); });
            }

            foreach (var time in notifTimes)
            {
                ScheduleNotification(index, notificationTitle, text, time, true);
                index++;
            }
            // Undoes the last increment, so the return value is the last ID scheduled. A start of
            // 1 with six times returns 6.
            index--;
            return index;
        }

        void ScheduleNotification(int index, string title, string message, int time, bool useSound)
        {
            // In debug builds the delay becomes MIN × index, for example 420 for ID 7, instead of
            // days.
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("ScheduledNotification " + index + " : " + message + " : " + time + " : " + useSound);
                time = MIN * index;
            }

            AndroidNotificationBuilder builder = new AndroidNotificationBuilder(index, title, message, time);
            builder.ShowIfAppIsForeground(true);
            builder.SetIconName("notif_small");
            builder.SetLargeIcon("notif_large");

            //Dispatch notification
            notificationManager.ScheduleLocalNotification(builder);
        }
    }
}
