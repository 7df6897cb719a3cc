using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the range as the start does, with saves in a folder of its own, and plays
/// typed lines through the start's host; what the game prints comes back.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string Saves = Path.Combine(Path.GetTempPath(), "range-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>The advert server's reply; null closes the connection (a network error).</summary>
    protected static string Reply;

    // Every HTTP request of the game goes to a server on this machine, never to the network.
    [ModuleInitializer]
    internal static void Proxy()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        Task.Run(async () =>
        {
            while (true)
            {
                using var client = await server.AcceptTcpClientAsync();
                var stream = client.GetStream();
                await stream.ReadAsync(new byte[4096]);
                if (Reply == null) continue;
                var body = Encoding.UTF8.GetBytes(Reply);
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                await stream.WriteAsync(body);
            }
        });
    }

    /// <summary>A saved disc record: speed, type, plastic, name, prefab, weight, order, colours, wear, durability, driving, putting.</summary>
    protected static string Disc(string prefab, string speed = "05", string type = "midrange", int order = 0, int wear = 0, bool driving = true, bool putting = true) =>
        speed + "," + type + ",P," + prefab.Split('_')[0] + "," + prefab + ",175," + order + ",ff9600,ffffff," + wear + ",5000," + driving + "," + putting;

    /// <summary>Starts the range; with records, they are the saved collection.</summary>
    protected void Start(params string[] records)
    {
        if (records.Length > 0) { Directory.CreateDirectory(Saves); File.WriteAllText(Path.Combine(Saves, "rangekiekot.json"), System.Text.Json.JsonSerializer.Serialize(records)); }
        Quiet(() => Host.Load(Saves, 1));
    }

    protected string Run(params string[] lines) => Quiet(() => { foreach (var l in lines) Host.Execute(l); });

    protected static string Quiet(Action a)
    {
        var old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { a(); } finally { Console.SetOut(old); }
        Assert.Empty(Engine.Errors);
        return sw.ToString();
    }

    protected static T Get<T>(string name) where T : class => Host.Find(name).GetComponent<T>();
    protected static Rangekiekot Kiekot => Get<Rangekiekot>("Range");
    protected static Range Peli => Get<Range>("Range");
    protected static RangeThrowControl Thrower => Get<RangeThrowControl>("pelaaja");
    protected static Transform Hand() => Host.Find("pelaaja/kasi/kiekko").transform;
    protected static bool Active(string name) => Host.Find(name).activeInHierarchy;
    protected static float Alpha(string name) => Get<UIPanel>(name)?.alpha ?? Get<UIWidget>(name).alpha;
    protected static Transform[] Left() => Host.Find("rangekiekot").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();

    protected string[] Saved() => ES2.LoadList<string>("rangekiekot").ToArray();

    /// <summary>Opens the driving or putting range and starts play.</summary>
    protected string Open(string range = "drivingRange") => Run("click " + range, "wait 1", "click start", "wait 0.5");

    /// <summary>Moves the aim with a power button for the given seconds, then throws and waits.</summary>
    protected string Throw(string button = null, float seconds = 0, float wait = 6) =>
        Run((button != null ? new[] { "press " + button, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "release " + button } : new string[0])
            .Concat(new[] { "press pelaaja", "release pelaaja", "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture) }).ToArray());

    protected static float Landed(string output) =>
        float.Parse(output.Split('\n').First(l => l.StartsWith("heiton pituus:")).Substring(14), System.Globalization.CultureInfo.InvariantCulture);

    public void Dispose()
    {
        Reply = null;
        if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
    }
}
