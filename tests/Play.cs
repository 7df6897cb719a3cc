using System;
using System.IO;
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

    protected void Start(int seed = 1) => Quiet(() => Host.Load(Saves, seed));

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

    protected string Saved(string tag) => File.ReadAllText(Path.Combine(Saves, tag + ".json"));

    public void Dispose()
    {
        if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
    }
}
