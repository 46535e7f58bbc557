// Example host: does Unity's player part on the engine stand-in. Puts each named component (default
// Game) on a new GameObject, then reads commands from standard input: frames N, press KEY, hold KEY,
// release KEY, click X Y, button TEXT, show. Stops at the end of input or on Application.Quit().
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Assembly.Load("Game");
Engine.Reset();
foreach (string name in args.Length > 0 ? args : new[] { "Game" })
{
    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
    if (type == null)
    {
        Console.Error.WriteLine("no component named " + name);
        return 1;
    }
    new GameObject(name).AddComponent(type);
}
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string arg = words.Length > 1 ? words[1].Trim() : "";
    switch (words.Length > 0 ? words[0] : "")
    {
        case "":
            break;
        case "frames":
            for (int i = int.Parse(arg); i > 0 && !Engine.quit; i--)
            {
                Engine.Step();
            }
            break;
        case "press":
            Engine.Press(Enum.Parse<KeyCode>(arg, true));
            break;
        case "hold":
            Engine.Hold(Enum.Parse<KeyCode>(arg, true));
            break;
        case "release":
            Engine.Release(Enum.Parse<KeyCode>(arg, true));
            break;
        case "click":
            float[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Engine.Click(p[0], p[1]);
            break;
        case "button":
            Engine.ClickButton(arg);
            break;
        case "show":
            Console.WriteLine(Engine.View());
            break;
        default:
            Console.Error.WriteLine("unknown command: " + line);
            break;
    }
}
if (Engine.quit)
{
    Console.WriteLine("quit");
}
return 0;
