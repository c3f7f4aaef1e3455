// Stand-in for the game's score server (games.example): scores kept in memory, reached as an HTTP proxy on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class ScoreServer
{
    class Entry
    {
        public int Id;
        public string Name;
        public int Score;
    }

    public int Port;
    TcpListener listener;
    readonly List<Entry> entries = new List<Entry>();
    int nextId = 1;

    public ScoreServer(int port = 0)
    {
        Port = port;
    }

    public static void Main(string[] args)
    {
        ScoreServer server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 0);
        server.Start();
        Console.WriteLine("Score server listening on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on 127.0.0.1 (a free port when Port is 0) and returns the bound port.</summary>
    public int Start()
    {
        listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(AcceptLoop);
        return Port;
    }

    public void Stop()
    {
        listener.Stop();
    }

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string body = requestLine == null ? null : Answer(requestLine.Split(' ')[1]);
            byte[] content = Encoding.UTF8.GetBytes(body ?? "Not found");
            byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    /// <summary>The page's answer for a request target, absolute URL or path; null for an unknown page.</summary>
    string Answer(string target)
    {
        int scheme = target.IndexOf("://");
        if (scheme >= 0)
        {
            int pathStart = target.IndexOf('/', scheme + 3);
            target = pathStart < 0 ? "/" : target.Substring(pathStart);
        }
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        string page = path.Substring(path.LastIndexOf('/') + 1);
        Dictionary<string, string> query = new Dictionary<string, string>();
        if (q >= 0)
        {
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
        }

        lock (entries)
        {
            switch (page)
            {
                case "addscore2v_lumber.php":
                    {
                        int id = IntOf(query, "id");
                        Entry entry = entries.FirstOrDefault(e => e.Id == id);
                        if (entry == null)
                        {
                            entry = new Entry { Id = nextId++ };
                            entries.Add(entry);
                        }
                        entry.Name = query.TryGetValue("name", out string name) ? name : string.Empty;
                        entry.Score = IntOf(query, "score");
                        return entry.Id.ToString();
                    }
                case "display_lumber.php":
                    return string.Concat(Ranked().Take(50).Select(e => e.Name + "\t" + e.Score + "\n"));
                case "current_score_lumber.php":
                    {
                        int id = IntOf(query, "firstid");
                        List<Entry> ranked = Ranked();
                        int index = ranked.FindIndex(e => e.Id == id);
                        return index < 0 ? "0\t0" : (index + 1) + "\t" + ranked[index].Score;
                    }
                default:
                    return null;
            }
        }
    }

    List<Entry> Ranked()
    {
        return entries.OrderByDescending(e => e.Score).ThenBy(e => e.Id).ToList();
    }

    static int IntOf(Dictionary<string, string> query, string key)
    {
        return query.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : 0;
    }
}
