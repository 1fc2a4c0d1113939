// The start: does the Unity player's part for the game. It loads the menu scene, runs the frame
// loop, takes the player's input as typed commands, one a line, and prints what the screen shows.
// UNITY_PLATFORM sets the device (Android unless set; WindowsEditor for desktop testing).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using Object = UnityEngine.Object;

public static class Start
{
    static readonly string[] axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
    static readonly string[] buttons = { "Fire1", "Fire2", "Fire3" };

    public static void Main()
    {
        Boot();
        Console.WriteLine("commands: tap BUTTON | axis Horizontal|Vertical|Mouse X|Mouse Y VALUE | touch ID X Y | lift ID"
            + " | mouse down|up BUTTON | press|release Fire1|Fire2|Fire3 | scroll DELTA | run SECONDS | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    public static void Boot()
    {
        Application.platform = Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "Android");
        Host.Boot(("Menu", Scenes.Menu), ("Battle", Scenes.Battle));
    }

    // Carries out one typed command; false on quit.
    public static bool Command(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(' ', a.Skip(1));
        try
        {
            switch (a.FirstOrDefault())
            {
                case null: break;
                case "quit": return false;
                case "show": Show(); break;
                case "run": Host.Run(Number(a[1])); break;
                case "tap":
                    var button = GameObject.Find(rest)?.GetComponent<Button>();
                    if (button == null) Console.WriteLine("no active button " + rest);
                    else button.onClick.Invoke();
                    break;
                case "axis":
                    string axis = string.Join(' ', a.Skip(1).SkipLast(1));
                    if (!axes.Contains(axis)) Console.WriteLine("no axis " + axis);
                    else Host.Axis(axis, Number(a[^1]));
                    break;
                case "touch": Host.Finger(int.Parse(a[1]), new Vector2(Number(a[2]), Number(a[3]))); break;
                case "lift": Host.Lift(int.Parse(a[1])); break;
                case "mouse":
                    if (a[1] != "down" && a[1] != "up") Console.WriteLine("mouse takes down or up");
                    else Host.Mouse(int.Parse(a[2]), a[1] == "down");
                    break;
                case "press":
                case "release":
                    if (!buttons.Contains(rest)) Console.WriteLine("no button " + rest);
                    else Host.Button(rest, a[0] == "press");
                    break;
                case "scroll": Host.Scroll(Number(a[1])); break;
                default: Console.WriteLine("unknown command " + a[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            Console.WriteLine("can't do '" + line + "': a number is missing or wrong");
        }
        return true;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static string Heading(Transform t) => ((Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI + 360) % 360).ToString("0");
    static string At(Vector3 p) => FormattableString.Invariant($"({p.x:0.0}, {p.y:0.0}, {p.z:0.0})");

    // What a player would see.
    static void Show()
    {
        foreach (Text t in Object.FindObjectsOfType<Text>()) Console.WriteLine(t.gameObject.name + ": " + t.text);
        Console.WriteLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
        var garage = Object.FindObjectOfType<GarageScript>();
        if (garage) Console.WriteLine("stand: tank " + GarageScript.index + ", heading " + Heading(garage.transform));
        var pricel = Object.FindObjectOfType<PricelController>();
        if (pricel)
            Console.WriteLine(FormattableString.Invariant($"crosshair: ({pricel.transform.position.x:0}, {pricel.transform.position.y:0}) ")
                + (pricel.GetComponent<Image>().enabled ? "lit" : "dark"));
        foreach (TankController tc in Object.FindObjectsOfType<TankController>())
            Console.WriteLine("tank " + tc.gameObject.name + " team " + tc.cmd + ": "
                + (tc.enabled ? "alive" : tc.GetComponentInChildren<ParticleSystemMultiplier>() ? "burning" : "destroyed")
                + " at " + At(tc.transform.position) + " heading " + Heading(tc.transform)
                + (tc.GetComponentInChildren<ParticleSystem>().enableEmission ? ", dust" : ""));
        foreach (SnariadLife s in Object.FindObjectsOfType<SnariadLife>()) Console.WriteLine("shell at " + At(s.transform.position));
        if (DZVirtGamePad.inst)
        {
            UIJoistick j = DZVirtGamePad.inst.GetJStick();
            Console.WriteLine(FormattableString.Invariant($"joystick: H={j.GetHAxis():0.00} V={j.GetVAxis():0.00}"));
        }
    }
}
