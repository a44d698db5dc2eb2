// Stand-in for the game's server (a game's server is not rebuilt): it listens on loopback and
// answers each POST with a file of its data folder, chosen by the request's path and, where the
// form has one, its "act" field (or "aid": /activity/bonus with aid=2, "activity/bonus.2.json"):
// for /user/mail with act=list, "user/mail.list.json", else "user/mail.json"; without either, its
// "type" and "times" fields: for /lottery/drop with type=2
// and times=10, "lottery/drop.2.10.json", else "lottery/drop.2.json", else "lottery/drop.json"
// (".txt" files are sent as they are: /system/sysdata is a text stream). "${host}" in an answer
// becomes the server's own host:port. A GET (an asset bundle) gets a blank file. It keeps no
// rules: every request is recorded, and the same request always gets the same answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    public class Request
    {
        public string Method;
        public string Path;
        public string Body;
        public Dictionary<string, string> Fields;
        public string this[string field] { get { string v; return Fields.TryGetValue(field, out v) ? v : null; } }
        public override string ToString() { return Method + " " + Path + " " + Body; }
    }

    readonly HttpListener listener = new HttpListener();
    readonly List<Request> requests = new List<Request>();
    public readonly string DataDir;
    public readonly string Host;

    GameServer(string dataDir, int port)
    {
        DataDir = dataDir;
        Host = "127.0.0.1:" + port;
        listener.Prefixes.Add("http://" + Host + "/");
    }

    /// <summary>Starts answering on 127.0.0.1:port from the data folder.</summary>
    public static GameServer Start(string dataDir, int port)
    {
        GameServer server = new GameServer(dataDir, port);
        server.listener.Start();
        new Thread(server.Serve) { IsBackground = true, Name = "GameServer" }.Start();
        return server;
    }

    public void Stop()
    {
        listener.Close();
    }

    /// <summary>The requests received so far, oldest first.</summary>
    public List<Request> Requests
    {
        get { lock (requests) return new List<Request>(requests); }
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerResponse response = context.Response;
        try
        {
            string path = context.Request.Url.AbsolutePath.Trim('/');
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            Request request = new Request { Method = context.Request.HttpMethod, Path = "/" + path, Body = body, Fields = ParseForm(body) };
            lock (requests) requests.Add(request);
            byte[] answer;
            if (request.Method == "GET")
            {
                answer = new byte[0];
            }
            else
            {
                string act = request["act"] ?? request["aid"];
                string file = act != null ? Find(path, act)
                    : Find(path, Join(request["type"], request["times"]), request["type"]);
                if (file == null)
                {
                    response.StatusCode = 404;
                    response.Close();
                    return;
                }
                answer = Encoding.UTF8.GetBytes(File.ReadAllText(file, Encoding.UTF8).Replace("${host}", Host));
                response.ContentType = file.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            }
            response.ContentLength64 = answer.Length;
            response.OutputStream.Write(answer, 0, answer.Length);
            response.Close();
        }
        catch (Exception)
        {
            try { response.Abort(); } catch (Exception) { }
        }
    }

    static string Join(string a, string b) { return a == null || b == null ? null : a + "." + b; }

    string Find(string path, params string[] selectors)
    {
        List<string> names = new List<string>();
        foreach (string s in selectors)
            if (!string.IsNullOrEmpty(s)) names.Add(path + "." + s);
        names.Add(path);
        foreach (string name in names)
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(DataDir, name + ext);
                if (File.Exists(file)) return file;
            }
        return null;
    }

    static Dictionary<string, string> ParseForm(string body)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in body.Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            fields[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return fields;
    }

    /// <summary>
    /// The console program: GameServer [data folder] [port]. The data folder defaults to the one
    /// shipped beside it, the port to the one of the GAME_SERVER setting (8080).
    /// </summary>
    static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
        string setting = Environment.GetEnvironmentVariable("GAME_SERVER");
        int port = args.Length > 1 ? int.Parse(args[1])
            : !string.IsNullOrEmpty(setting) && setting.Contains(":") ? int.Parse(setting.Substring(setting.LastIndexOf(':') + 1)) : 8080;
        GameServer server = Start(data, port);
        Console.WriteLine("game server stand-in on http://" + server.Host + "/ answering from " + Path.GetFullPath(data));
        Console.WriteLine("press Ctrl+C to stop");
        Thread.Sleep(Timeout.Infinite);
    }
}
