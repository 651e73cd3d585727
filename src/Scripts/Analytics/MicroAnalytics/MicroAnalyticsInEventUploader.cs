/*
 * Receives the guids of a pack once its upload succeeds or fails.
 */
using System.Collections.Generic;

namespace ALROREN.MicroAnalytics
{
    public interface MicroAnalyticsInEventUploader
    {
        void OnEventsSuccessfulyUploaded(List<string> guids);
        void OnEventsFailedToUpload(List<string> guids);
    }
}
