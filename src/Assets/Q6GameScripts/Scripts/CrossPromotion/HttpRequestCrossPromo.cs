/*
 * Wraps one WWW download per component and reports its end through OnRequestFinished. SendRequest
 * starts the request and sets the timeout, and Update then polls it every frame until it fails,
 * comes back empty, completes or runs out of time. Each of those four outcomes sets p_error,
 * clears p_loading, disposes the request and nulls it. As a result the callback fires once per
 * request, and the state is already readable inside it.
 */
using System;
using UnityEngine;

public class HttpRequestCrossPromo : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Seconds left before the request is abandoned, reduced by Time.deltaTime each frame.
    /// </summary>
    float m_timeout;
    WWW m_wwwRequest;

    #endregion

    #region Properties

    public bool p_loading { get; private set; }
    public RequestError p_error { get; private set; }
    public string p_errorMessage { get; private set; }
    public byte[] p_fileData { get; private set; }
    /// <summary>
    /// Starts as an empty delegate so it can be invoked with no subscribers.
    /// </summary>
    public Action OnRequestFinished = delegate { };

    #endregion

    #region Enumeration

    public enum RequestError
    {
        NONE,
        EMPTY_RESPONSE,
        TIMEOUT,
        OTHER
    }

    #endregion

    #region MonoBehaviour Methods

    void Awake()
    {
        p_loading = false;
        p_errorMessage = null;
        p_fileData = null;
        p_error = RequestError.NONE;
    }

    void Update()
    {
        if (m_wwwRequest != null)
        {
            m_timeout -= Time.deltaTime;
            // Checked in this order: a reported error wins over completion, and a finished request
            // is never treated as timed out, even if the timer has already passed zero.
            if (!string.IsNullOrEmpty(m_wwwRequest.error))
            {
                p_errorMessage = m_wwwRequest.error;
                p_error = RequestError.OTHER;
                p_loading = false;
                m_wwwRequest.Dispose();
                m_wwwRequest = null;
                p_fileData = null;
                OnRequestFinished();
            }
            else if (m_wwwRequest.isDone && (m_wwwRequest.bytesDownloaded <= 0 || m_wwwRequest.text == null))
            {
                p_errorMessage = "REQUEST EMPTY RESPONSE";
                p_loading = false;
                m_wwwRequest.Dispose();
                m_wwwRequest = null;
                p_fileData = null;
                p_error = RequestError.EMPTY_RESPONSE;
                OnRequestFinished();
            }
            else if (m_wwwRequest.isDone)
            {
                p_errorMessage = null;
                p_loading = false;
                try
                {
                    p_fileData = m_wwwRequest.bytes;
                    p_error = RequestError.NONE;
                }
                catch (Exception e)
                {
                    p_errorMessage = e.Message;
                    p_error = RequestError.OTHER;
                }
                m_wwwRequest.Dispose();
                m_wwwRequest = null;
                OnRequestFinished();
            }
            else if (m_timeout < 0f)
            {
                p_errorMessage = "REQUEST TIMEOUT";
                p_loading = false;
                p_fileData = null;
                p_error = RequestError.TIMEOUT;
                m_wwwRequest.Dispose();
                m_wwwRequest = null;
                OnRequestFinished();
            }
        }
    }

    public void SendRequest(string url, float timeout, WWWForm form = null)
    {
        // The timeout is in seconds of frame time; with 5 and a steady 60 frames per second, the
        // timeout branch is reached after about 300 frames.
        m_timeout = timeout;
        p_error = RequestError.NONE;
        p_errorMessage = null;
        // A form makes the request a POST carrying its fields; without one it is a GET.
        if (form != null)
        {
            m_wwwRequest = new WWW(url, form);
        }
        else
        {
            m_wwwRequest = new WWW(url);
        }
        p_loading = true;
    }

    #endregion
}
