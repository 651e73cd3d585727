// Replacement for the studio's cross-promotion file server and analytics endpoint (not reachable here): an HTTP server on 127.0.0.1:8765 (GTM's CrossPromoURL and MA_URL) serving the files under Server/crosspromo/ and taking the analytics packs posted to /events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class LocalServer
{
    private const string Address = "http://127.0.0.1:8765/";
    private const string CrossPromoPath = "/crosspromo/";
    private const string EventsPath = "/events";

    private static readonly string filesFolder = Path.Combine(AppContext.BaseDirectory, "Server");
    private static int receivedPackCount;
    private static HttpListener listener;

    /// <summary>Starts serving on a background thread; when another program already serves the port, that one goes on serving.</summary>
    public static void Start()
    {
        listener = new HttpListener();
        listener.Prefixes.Add(Address);
        try
        {
            listener.Start();
        }
        catch (HttpListenerException exception)
        {
            Console.WriteLine("Local server: " + Address + " is taken (" + exception.Message + "), the program there serves");
            listener = null;
            return;
        }
        new Thread(Serve) { IsBackground = true, Name = "LocalServer" }.Start();
    }

    private static void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Answer(context.Request, context.Response);
            }
            catch (Exception exception) when (exception is HttpListenerException || exception is IOException)
            {
                // The caller went away before the answer was written.
            }
        }
    }

    private static void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "GET" && path.StartsWith(CrossPromoPath) && File.Exists(filesFolder + path))
        {
            Send(response, 200, File.ReadAllBytes(filesFolder + path));
        }
        else if (request.HttpMethod == "POST" && path == EventsPath)
        {
            TakePack(request, response);
        }
        else
        {
            Send(response, 404, new byte[0]);
        }
    }

    private static void TakePack(HttpListenerRequest request, HttpListenerResponse response)
    {
        string body;
        using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
        {
            body = reader.ReadToEnd();
        }
        string pack = HttpUtility.ParseQueryString(body)["pack"];
        int eventCount;
        try
        {
            using (JsonDocument document = JsonDocument.Parse(pack ?? ""))
            {
                eventCount = document.RootElement.GetProperty("events").GetArrayLength();
            }
        }
        catch (Exception exception) when (exception is JsonException || exception is KeyNotFoundException || exception is InvalidOperationException)
        {
            Console.WriteLine("Analytics server: refused a post without a pack of events");
            Send(response, 400, new byte[0]);
            return;
        }
        Console.WriteLine("Analytics server: received " + eventCount + " events (pack " + Interlocked.Increment(ref receivedPackCount) + ")");
        Send(response, 200, new byte[0]);
    }

    private static void Send(HttpListenerResponse response, int status, byte[] body)
    {
        response.StatusCode = status;
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }
}
