// Stand-in for the game's reward-code server (player_role's reward code box talks to it). Not the real server:
// it listens on 127.0.0.1 only, on a free port, and answers from the JSON table it is given.
//   /rewardcode?reward_code=CODE  the table's record of CODE ({"code","id","num"}, as gameobjects.reward_code); for a code
//                                 not in the table a plain-text answer, as the game's server gives (other paths: 404)
//   /ordinarycount?id=ID          counts the calls for ID (the game's note of a claimed local code); answers "ok"
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class reward_server : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, string> records = new Dictionary<string, string>();
    readonly ConcurrentDictionary<string, int> ordinary_counts = new ConcurrentDictionary<string, int>();

    /// <summary>The base URL, http://127.0.0.1:PORT, as player_role takes it.</summary>
    public string address { get; }

    /// <param name="table_json">A JSON array of records: [{"code": "...", "id": 1, "num": 3}, ...]</param>
    public reward_server(string table_json)
    {
        foreach (JsonElement record in JsonDocument.Parse(table_json).RootElement.EnumerateArray())
            records[record.GetProperty("code").GetString()] = record.GetRawText();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        address = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(address + "/");
        listener.Start();
        Task.Run(serve);
    }

    async Task serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            answer(context);
        }
    }

    void answer(HttpListenerContext context)
    {
        int status = 404;
        string body = "not found";
        string path = context.Request.Url.AbsolutePath;
        if (path == "/rewardcode")
        {
            status = 200;
            body = records.TryGetValue(context.Request.QueryString["reward_code"] ?? "", out string record) ? record : "no such code";
        }
        else if (path == "/ordinarycount")
        {
            ordinary_counts.AddOrUpdate(context.Request.QueryString["id"] ?? "", 1, (_, n) => n + 1);
            status = 200;
            body = "ok";
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.ContentType = body.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
