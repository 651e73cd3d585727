/*
 * Keeps analytics events in a single PlayerPrefs string and uploads them in packs through an
 * EventUploader component. Init must run before Update, because Update calls the uploader. Each
 * frame, Update first drops the whole queue if it is too long. Then, when the uploader is ready
 * and no upload has failed in the last 30 seconds, it uploads if the send interval has passed, the
 * event count is over the threshold, or a flush was requested. The uploader reports back by event
 * GUID: acknowledged events are removed from storage, while a failure only records its time, so
 * those events are sent again later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using SelbeDor;

namespace ALROREN.MicroAnalytics
{
    public class MicroAnalytics : MonoBehaviour, MicroAnalyticsInEventUploader
    {
        EventUploader eventUploader = null;
        /// <summary>
        /// In seconds; compared against the time of the last failed upload.
        /// </summary>
        const int RETRY_TIME_SPAN_AFTER_UPLOAD_FAILED = 30;

        string userID = null;
        string gameBundleID = null;
        string appVersion = null;
        string sessionID = null;

        Dictionary<string, object> userProperties = null;

        DateTime lastTimeEventsSent;
        bool isFlushPending;
        /// <summary>
        /// Cached count, refreshed by every GetEvents and SetEvents call, so the threshold checks
        /// in Update don't parse PlayerPrefs.
        /// </summary>
        int eventsCount;

        DateTime lastUploadFailedTime;

        const string EVENTS_PREFS_KEY = "MICRO_ANALYTICS_EVENTS_PREFS_KEY";


        public MicroAnalytics()
        {
        }

        //called at the very beginning
        public void Init()
        {
            eventUploader = gameObject.AddComponent<EventUploader>();
            eventUploader.Init(this);
            userID = "NOT_SET"; //user id is only known after (optionally) logging user in later in the very beginning of the game lifetime
            gameBundleID = Application.identifier;
            appVersion = Application.version;
            sessionID = Guid.NewGuid().ToString(); //each game session has unique id.
            
            userProperties = new Dictionary<string, object>();

            lastTimeEventsSent = DateTime.UtcNow;
            isFlushPending = false;
            // Counts events still stored from an earlier session, so they take part in the
            // threshold and drop checks straight away.
            eventsCount = GetEvents().Count;

            // Starting from CommonGetters.OldDate lets uploads begin at once, provided OldDate
            // lies more than 30 seconds in the past.
            lastUploadFailedTime = CommonGetters.OldDate;
        }

        //called after user log in or wherever it is known what is the user id now
        public void SetUserID(string userID)
        {
            this.userID = userID;
        }

        public void SetUserProperty(string name, object value)
        {
            userProperties[name] = value;
        }

        public void LogEvent(Dictionary<string, object> parameters)
        {
            List<Event> currentEvents = GetEvents();
            // Each call reads, appends to and rewrites the whole stored string. The new GUID is
            // what upload acknowledgements are matched against.
            currentEvents.Add(new Event(Guid.NewGuid().ToString(), parameters));
            SetEvents(currentEvents);
        }

        public void FlushEvents()
        {
            if (GetEvents().Count > 0)
            {
                // Only sets a flag; the upload happens in Update once the uploader is ready and
                // the retry wait has passed.
                isFlushPending = true;
            }
        }

        void MicroAnalyticsInEventUploader.OnEventsSuccessfulyUploaded(List<string> guids)
        {
            // Only acknowledged GUIDs are removed, so events logged while the pack was in flight
            // stay queued.
            List<Event> events = GetEvents().FindAll(x => !IsEventInUploadedList(x, guids));
            SetEvents(events);
            Debug.Log("MicroAnalytics. OnEventsSuccessfulyUploaded. Count: " + guids.Count);
        }

        void MicroAnalyticsInEventUploader.OnEventsFailedToUpload(List<string> guids)
        {
            // Events are kept; WasLastUploadFailEnoughTimeAgo then blocks uploads for
            // RETRY_TIME_SPAN_AFTER_UPLOAD_FAILED seconds.
            lastUploadFailedTime = DateTime.UtcNow;
            Debug.LogError("MicroAnalytics. OnEventsFailedToUpload");
        }

        void Update()
        {
            // Runs every frame, before the readiness check, so the queue is capped even while
            // uploads are blocked.
            DropEventsIfNeeded();

            if (eventUploader.IsReady() && WasLastUploadFailEnoughTimeAgo())
            {
                if (IsTimeToPushEvents() || EventsCountIsHigherThanSendMaxEvents() || isFlushPending)
                {
                    UploadEvents();
                }
            }
        }

        void UploadEvents()
        {
            List<Event> currentEvents = GetEvents();
            if (currentEvents != null && currentEvents.Count > 0)
            {
                if (currentEvents.Count > GTMParameters.MicroAnalyticsMaxEventsInPack)
                {
                    // Sends the oldest events first: with a limit of 50 and 120 queued, events
                    // 0–49 go now and the rest wait for later frames.
                    currentEvents = currentEvents.GetRange(0, GTMParameters.MicroAnalyticsMaxEventsInPack);
                }

                lastTimeEventsSent = DateTime.UtcNow;
                isFlushPending = false;
                // The pack is stamped with local DateTime.Now, while the timers in this class use
                // UtcNow.
                EventsPack pack = new EventsPack(userID, gameBundleID, appVersion, sessionID, DateTime.Now, currentEvents, userProperties);
                eventUploader.Upload(pack);
            }
        }

        bool IsTimeToPushEvents()
        {
            return (DateTime.UtcNow - lastTimeEventsSent).TotalSeconds >= GTMParameters.MicroAnalyticsSendTimeSpan;
        }

        bool EventsCountIsHigherThanSendMaxEvents()
        {
            // Strictly greater, so a count equal to the threshold does not trigger an upload by
            // itself.
            return eventsCount > GTMParameters.MicroAnalyticsSendEventsThreshold;
        }

        bool WasLastUploadFailEnoughTimeAgo()
        {
            return (DateTime.UtcNow - lastUploadFailedTime).TotalSeconds > RETRY_TIME_SPAN_AFTER_UPLOAD_FAILED;
        }

        bool IsEventInUploadedList(Event singleEvent, List<string> guids)
        {
            foreach (string guid in guids)
            {
                if (singleEvent.GetGuid() == guid)
                {
                    return true;
                }
            }
            return false;
        }

        void DropEventsIfNeeded()
        {
            if (eventsCount > GTMParameters.MicroAnalyticsMaxEventsInQueueBeforeDrop)
            {
                // The count is captured first because SetEvents resets eventsCount to 0.
                int dropped = eventsCount;
                SetEvents(new List<Event>());
                SelbeDor.Other.MicroAnalyticsEventsDropped.LogEvent(dropped);
            }
        }

        void SetEvents(List<Event> events)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Event e in events)
            {
                sb.Append(String.Format("{0}={1};", e.GetGuid(), e.GetJSONData().ToString().Replace(";", "\\u003B")));
            }
            // The trailing ';' is trimmed so Split does not yield an empty last record.
            string ready = sb.ToString().TrimEnd(';');
            PlayerPrefs.SetString(EVENTS_PREFS_KEY, ready);
            eventsCount = events.Count;
        }

        /// <summary>
        /// Returns all events in format <guid, json>.
        /// </summary>
        List<Event> GetEvents()
        {
            string allEvents = PlayerPrefs.GetString(EVENTS_PREFS_KEY, null);
            if (allEvents == null || allEvents.Length == 0)
            {
                eventsCount = 0;
                return new List<Event>();
            }

            string[] events = allEvents.Split(';');
            List<Event> result = new List<Event>();
            foreach (string e in events)
            {
                // A limit of 2 splits only at the first '=', so '=' characters inside the JSON
                // stay in the data part.
                string[] splitted = e.Split(new char[] { '=' }, 2);
                result.Add(new Event(splitted[0], splitted[1]));
            }
            eventsCount = result.Count;
            return result;
        }
    }
}
