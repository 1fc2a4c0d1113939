using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh as the start does, with its own saved settings, and plays it
// through the start's typed commands.
public abstract class Play
{
    protected Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PREFS", Path.GetTempFileName());
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        EnemyCount.count = 3;
        Start.Boot();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Start.Command(line);
    }

    // What the commands print, "show" included.
    protected static string Out(params string[] lines)
    {
        TextWriter console = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        Do(lines);
        Console.SetOut(console);
        return screen.ToString();
    }

    protected static void Battle(params string[] level)
    {
        Do("tap GarageOk", "run 0.1");
        Do(level);
        Do("tap Start", "run 0.1");
    }

    protected static TankController Player => Object.FindObjectsOfType<TankController>().First(t => t.cmd == 0);
    protected static TankController[] Enemies => Object.FindObjectsOfType<TankController>().Where(t => t.cmd == 1).ToArray();
    protected static float Heading(Transform t) => (float)((Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI + 360) % 360);
}
