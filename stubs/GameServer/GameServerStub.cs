// Stand-in for the game server (not a game server): prints each request and answers from a script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Script: one rule a line, "#" comments, blank lines ignored.
///   connect: MSGS2C_X {json}      sent in order when a client connects
///   MSGC2S_Y: MSGS2C_X {json}     sent in order after each request MSGC2S_Y
/// In the json, $req.FIELD is that field of the request and $now, $now+N, $now-N the unix time in seconds.
/// </summary>
public class GameServerStub
{
    public List<string> Received = new List<string>();

    private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    private Dictionary<string, List<string>> rules = new Dictionary<string, List<string>>();
    private TcpListener listener;
    private List<TcpClient> clients = new List<TcpClient>();

    public GameServerStub(string script)
    {
        foreach (string raw in script.Split('\n'))
        {
            string line = raw.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            int colon = line.IndexOf(':');
            if (colon < 0)
            {
                throw new FormatException("script line without ':': " + line);
            }
            string key = line.Substring(0, colon).Trim();
            string reply = line.Substring(colon + 1).Trim();
            Type type = MySerializer.FindType(ReplyName(reply));
            if (type == null)
            {
                throw new FormatException("no message class " + ReplyName(reply) + ": " + line);
            }
            Warm(type);
            if (MySerializer.FindType(key) != null)
            {
                Warm(MySerializer.FindType(key));
            }
            if (!rules.ContainsKey(key))
            {
                rules[key] = new List<string>();
            }
            rules[key].Add(reply);
        }
    }

    public void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread t = new Thread(AcceptLoop);
        t.IsBackground = true;
        t.Start();
    }

    public void Stop()
    {
        listener.Stop();
        lock (clients)
        {
            foreach (TcpClient c in clients)
            {
                c.Close();
            }
            clients.Clear();
        }
    }

    private void AcceptLoop()
    {
        try
        {
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                lock (clients)
                {
                    clients.Add(c);
                }
                Thread t = new Thread(() => Serve(c));
                t.IsBackground = true;
                t.Start();
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private void Serve(TcpClient c)
    {
        try
        {
            NetworkStream s = c.GetStream();
            Reply(s, "connect", null);
            byte[] data;
            while ((data = GameNet.ReadFrame(s)) != null)
            {
                string name = MySerializer.GetName(data);
                object msg = MySerializer.Deserialize(data);
                string body = msg == null ? "(unknown message)" : JsonSerializer.Serialize(msg, msg.GetType(), json);
                string line = "recv " + name + " " + body;
                lock (Received)
                {
                    Received.Add(line);
                }
                Console.WriteLine(line);
                Reply(s, name, msg == null ? null : body);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        lock (clients)
        {
            clients.Remove(c);
        }
        c.Close();
    }

    private void Reply(Stream s, string key, string request)
    {
        List<string> list;
        if (!rules.TryGetValue(key, out list))
        {
            return;
        }
        foreach (string reply in list)
        {
            string name = ReplyName(reply);
            object msg;
            try
            {
                msg = JsonSerializer.Deserialize(Fill(reply.Substring(name.Length).Trim(), request), MySerializer.FindType(name), json);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + key + ": " + reply + ": " + e.Message);
                continue;
            }
            GameNet.WriteFrame(s, MySerializer.Serialize(msg));
            Console.WriteLine("send " + name);
        }
    }

    /// <summary>
    /// Builds the JSON and protobuf models of a message class now, or the first reply comes late.
    /// </summary>
    private static void Warm(Type type)
    {
        object msg = MySerializer.Deserialize(MySerializer.Serialize(JsonSerializer.Deserialize("{}", type, json)));
        Fill(JsonSerializer.Serialize(msg, type, json), "{}");
    }

    private static string ReplyName(string reply)
    {
        int space = reply.IndexOfAny(new char[] { ' ', '\t', '{' });
        return space < 0 ? reply : reply.Substring(0, space);
    }

    /// <summary>
    /// Replaces $req.FIELD with the request's field (as JSON) and $now[+-N] with unix seconds.
    /// </summary>
    private static string Fill(string text, string request)
    {
        if (text == "")
        {
            return "{}";
        }
        if (request != null)
        {
            using (JsonDocument doc = JsonDocument.Parse(request))
            {
                JsonElement root = doc.RootElement;
                text = Regex.Replace(text, @"\$req\.(\w+)", m =>
                {
                    JsonElement value;
                    if (!root.TryGetProperty(m.Groups[1].Value, out value))
                    {
                        throw new KeyNotFoundException("the request has no field " + m.Groups[1].Value);
                    }
                    return value.GetRawText();
                });
            }
        }
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        return Regex.Replace(text, @"\$now\s*([+-]\s*\d+)?", m =>
            (now + (m.Groups[1].Success ? long.Parse(m.Groups[1].Value.Replace(" ", ""), CultureInfo.InvariantCulture) : 0)).ToString(CultureInfo.InvariantCulture));
    }
}
