// Stand-in for the maker's licence, update and publishing server, which is not rebuilt here. It
// listens at the address it is given, where the program's ServerAddress setting points (this
// machine), notes each request, and refuses every one with 403 Forbidden: an activation, an
// update check, a crash report, a connection test and a publishing request all get the refusal.
// For a try: mono MakerServer.exe http://127.0.0.1:8080/ ; tests start it in their own process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

public sealed class MakerServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly List<string> requests = new List<string>();

    public MakerServer(string prefix)
    {
        listener.Prefixes.Add(prefix);
        listener.Start();
        listener.BeginGetContext(OnRequest, null);
    }

    /// <summary>The requests so far, each as "METHOD /path?query body".</summary>
    public string[] GetRequests()
    {
        lock (requests)
        {
            return requests.ToArray();
        }
    }

    private void OnRequest(IAsyncResult result)
    {
        HttpListenerContext context;
        try
        {
            context = listener.EndGetContext(result);
            listener.BeginGetContext(OnRequest, null);
        }
        catch (Exception)
        {
            return; // stopped
        }
        string request;
        using (StreamReader reader = new StreamReader(context.Request.InputStream))
        {
            request = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + reader.ReadToEnd();
        }
        lock (requests)
        {
            requests.Add(request);
        }
        Console.WriteLine(request);
        context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }

    public static void Main(string[] args)
    {
        using (new MakerServer(args.Length > 0 ? args[0] : "http://127.0.0.1:8080/"))
        {
            Console.WriteLine("Refusing every request. Enter ends.");
            Console.ReadLine();
        }
    }
}
