/*
 * Posts one EventsPack at a time as a form field to the configured URL, then reports the outcome
 * to a listener as the events' guids. Upload does not check readiness itself, so callers must
 * check IsReady first, which requires Init to have run and no upload in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALROREN.MicroAnalytics
{
    public class EventUploader : MonoBehaviour
    {
        private const string PACK_FIELD_NAME = "pack";

        private MicroAnalyticsInEventUploader listener;
        private bool isUploading;

        public void Init(MicroAnalyticsInEventUploader listener)
        {
            this.listener = listener;
            isUploading = false;
        }

        public bool IsReady()
        {
            return listener != null && !isUploading;
        }

        public void Upload(EventsPack pack)
        {
            isUploading = true;
            StartCoroutine(UploadPack(pack));
        }

        private IEnumerator UploadPack(EventsPack pack)
        {
            var form = new WWWForm();
            form.AddField(PACK_FIELD_NAME, pack.ToJSON());
            var request = new WWW(GTMParameters.MicroAnalyticsURL, form);

            // Waiting stops as soon as an error appears, even if the request is not done.
            while (!request.isDone && string.IsNullOrEmpty(request.error))
            {
                yield return null;
            }

            bool wasUploaded = string.IsNullOrEmpty(request.error);
            if (!wasUploaded)
            {
                Debug.LogWarning("MicroAnalytics. Upload error: " + request.error);
            }
            request.Dispose();

            List<string> guids = pack.GetGuids();
            // This is cleared before the callbacks, so a listener may start the next Upload from
            // inside them.
            isUploading = false;
            if (wasUploaded)
            {
                listener.OnEventsSuccessfulyUploaded(guids);
            }
            else
            {
                listener.OnEventsFailedToUpload(guids);
            }
        }
    }
}
