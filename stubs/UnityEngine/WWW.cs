// Stand-in for UnityEngine.WWW and WWWForm (the Unity engine is not here): a real HTTP GET, or POST of the form's fields, run in the background with HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> request;
        string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            request = Fetch(url, form);
        }

        async Task<byte[]> Fetch(string address, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(address)
                    : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception exception)
            {
                failure = exception.Message;
                return new byte[0];
            }
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? request.Result : new byte[0]; }
        }

        public int bytesDownloaded
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get { return isDone ? System.Text.Encoding.UTF8.GetString(request.Result) : ""; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        /// <summary>
        /// Unity's Dispose aborts a download still in progress; here it does nothing, and the
        /// request runs to its end.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
