using System.Collections.Generic;

namespace ALROREN.MicroAnalytics
{
    // What the EventUploader reports back once a pack of events was (or was not) taken by the analytics server.
    public interface MicroAnalyticsInEventUploader
    {
        void OnEventsSuccessfulyUploaded(List<string> guids);
        void OnEventsFailedToUpload(List<string> guids);
    }
}
