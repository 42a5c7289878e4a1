// Plays the engine's part: builds the scene, calls Start on the player, then runs the steps given on the
// command line and prints what each one changed. A step is a button (sitInVehicle), a button with an
// object, a number or a position (showDriveButton_its:yellow taxi, setQuestID:2, spawnWalkerAtPoint:1,2,3),
// seconds to let pass (0.5), or "board", which puts the dog on the water board as the game's trigger does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

GameObject player = Scene.Build();
Step("Start", () => player.SendMessage("Start"));
foreach (string step in args)
    Step(step, () => Run(step));

void Run(string step)
{
    string[] parts = step.Split(':', 2);
    string[] xyz = parts.Last().Split(',');
    if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Engine.Advance(seconds);
    else if (step == "board")
        Scene.Board(player);
    else if (parts.Length == 1)
        player.SendMessage(step);
    else if (int.TryParse(parts[1], out int number))
        player.SendMessage(parts[0], number);
    else if (xyz.Length == 3)
        player.SendMessage(parts[0], new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2])));
    else
        player.SendMessage(parts[0], GameObject.Find(parts[1]) ?? throw new ArgumentException("no object named " + parts[1]));
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static void Step(string title, Action action)
{
    Dictionary<GameObject, Dictionary<string, string>> before = Snapshot();
    Console.WriteLine("> " + title);
    try
    {
        action();
    }
    catch (Exception e)
    {
        Console.WriteLine($"  error: {e.GetType().Name}: {e.Message}");
    }
    Dictionary<GameObject, Dictionary<string, string>> after = Snapshot();
    foreach ((GameObject obj, Dictionary<string, string> now) in after)
    {
        if (!before.TryGetValue(obj, out Dictionary<string, string> was))
        {
            if (obj.transform.parent == null)
                Console.WriteLine($"  {now["path"]} created at {obj.transform.position}");
            continue;
        }
        foreach ((string key, string value) in now.Where(p => was[p.Key] != p.Value))
            Console.WriteLine(key == "shown" ? $"  {now["path"]} {value}" : $"  {now["path"]} {key}: {was[key]} -> {value}");
    }
    foreach ((GameObject obj, Dictionary<string, string> was) in before.Where(p => !after.ContainsKey(p.Key) && !p.Value["path"].Contains('/')))
        Console.WriteLine($"  {was["path"]} destroyed");
}

// The state the jobs change: shown, position of top-level objects, rotation, tag, and each script's
// public fields of plain types (camera target and distances, arrow target, drag, gravity, quest id...).
static Dictionary<GameObject, Dictionary<string, string>> Snapshot()
{
    Dictionary<GameObject, Dictionary<string, string>> all = new Dictionary<GameObject, Dictionary<string, string>>();
    foreach (GameObject obj in Engine.objects)
    {
        Dictionary<string, string> state = all[obj] = new Dictionary<string, string>
        {
            ["path"] = Path(obj),
            ["shown"] = obj.activeSelf ? "shown" : "hidden",
            ["position"] = obj.transform.parent == null ? obj.transform.position.ToString() : "",
            ["rotation"] = obj.transform.rotation.ToString(),
            ["tag"] = obj.tag,
        };
        foreach (Component script in obj.GetComponents<Component>())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType.IsPrimitive || field.FieldType.IsEnum || field.FieldType == typeof(Transform))
                    state[script.GetType().Name + "." + field.Name] = Format(field.GetValue(script));
    }
    return all;
}

static string Format(object value) => value switch
{
    Transform t => t ? Path(t.gameObject) : "none",
    float f => f.ToString("0.###", CultureInfo.InvariantCulture),
    null => "none",
    _ => value.ToString(),
};

static string Path(GameObject obj) => obj.transform.parent == null ? obj.name : Path(obj.transform.parent.gameObject) + "/" + obj.name;
