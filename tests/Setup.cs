using System;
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
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "wrongway-tests-" + Guid.NewGuid() + ".json"));
    }

    // What the action prints, where the stand-ins report what a phone would show.
    public static string Printed(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }
        return printed.ToString();
    }
}
