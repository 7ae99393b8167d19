using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one scene and one set of saved settings per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup
{
    [ModuleInitializer]
    internal static void UseOwnPlayerPrefs()
    {
        string path = Path.Combine(Path.GetTempPath(), "wrongway-tests-" + Guid.NewGuid() + ".json");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);
    }

    // Runs frames until done, for at most ten seconds, leaving time for replies to arrive.
    public static void RunUntil(Func<bool> done)
    {
        for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 10; Thread.Sleep(1))
        {
            Time.Advance(Time.deltaTime);
        }
    }

    // What the action prints, where the stand-ins report what a phone would show; with until, the
    // frames run until that is printed.
    public static string Printed(Action action, string until = null)
    {
        TextWriter original = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
            if (until != null)
            {
                RunUntil(() => printed.ToString().Contains(until));
            }
        }
        finally
        {
            Console.SetOut(original);
        }
        return printed.ToString();
    }
}
