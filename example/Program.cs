// Console host: the host's part for the game's scripts and no more. It registers the scenes' layouts
// with the engine stand-in, loads scene 0, then plays a player's commands from standard input, one a
// line: tap OBJECT METHOD, wait SECONDS, hit OBJECT OTHER, enter OBJECT OTHER, show, prefs.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    string command = words[0] + "/" + words.Length;
    if (command == "tap/3") Tap(words[1], words[2]);
    else if (command == "wait/2" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Wait(seconds);
    else if (command == "hit/3" || command == "enter/3") Contact(words[0], words[1], words[2]);
    else if (command == "show/1") Show();
    else if (command == "prefs/1") Prefs();
    else Console.WriteLine("unknown command: " + line.Trim());
}

// A button press: the public method of that name, with no arguments, on the component of the named
// active object that has it. A level that it loads is loaded before the next command.
static void Tap(string name, string method)
{
    GameObject target = GameObject.Find(name);
    if (!target)
    {
        Console.WriteLine("no active object " + name);
        return;
    }
    var button = target.GetComponents<MonoBehaviour>()
        .Select(c => (script: c, call: c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)))
        .FirstOrDefault(b => b.call != null);
    if (button.call == null)
    {
        Console.WriteLine("no method " + method + " on " + name);
        return;
    }
    try
    {
        button.call.Invoke(button.script, null);
    }
    catch (TargetInvocationException e)
    {
        Console.WriteLine(name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
    }
    Engine.Flush();
}

// Real time at about 60 frames a second.
static void Wait(float seconds)
{
    Stopwatch clock = Stopwatch.StartNew();
    double last = 0;
    while (clock.Elapsed.TotalSeconds < seconds)
    {
        Thread.Sleep(16);
        double now = clock.Elapsed.TotalSeconds;
        Engine.Step((float)(now - last));
        last = now;
    }
}

static void Contact(string kind, string name, string otherName)
{
    GameObject o = GameObject.Find(name), other = GameObject.Find(otherName);
    if (!o || !other)
    {
        Console.WriteLine("no active object " + (o ? otherName : name));
    }
    else if (kind == "hit")
    {
        Engine.Collide(o, other);
    }
    else
    {
        Engine.Trigger(o, other);
    }
}

static void Show()
{
    Console.WriteLine("level " + Application.loadedLevel);
    foreach (GameObject o in Engine.Objects)
    {
        string shows = string.Concat(o.GetComponents<Text>().Select(t => " text \"" + t.text.Replace("\n", "\\n") + "\""))
            + string.Concat(o.GetComponents<Image>().Select(i => " fill " + i.fillAmount.ToString("F2") + " sprite " + (i.sprite ? i.sprite.name : "none")))
            + string.Concat(o.GetComponents<Renderer>().Select(r => " colour " + r.materials[0].color));
        Console.WriteLine("  " + o.name + " [" + o.tag + "] " + o.transform.position + shows);
    }
}

static void Prefs()
{
    foreach (var entry in PlayerPrefs.Entries)
    {
        Console.WriteLine("  " + entry.Key + " = " + entry.Value);
    }
}
