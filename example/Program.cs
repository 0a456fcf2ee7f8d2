// The start: reads commands from standard input, one a line, and prints what shows after each.
using System;
using System.Globalization;
using UnityEngine;

// Keeps one Scene for the whole run. Each line's first word picks the command, which gets either
// the rest of the line or its numbered words as floats. After any known command the loop prints
// the shown panels, BD5Text and BD6Text while they are active, and the player and camera. The loop
// also stops once Application.quitting fires.
var scene = new Scene();
var quit = false;
Application.quitting += () => quit = true;
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ');
    var rest = line.Substring(words[0].Length).Trim();
    // Invariant culture makes "0.5" read as a half on any locale; a missing or malformed word
    // throws, and nothing here catches it.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    var known = true;
    switch (words[0])
    {
        case "name": scene.manager.NameText.text = rest; break;
        case "number": scene.manager.StudentNumberText.text = rest; break;
        case "click": known = scene.Click(rest); break;
        case "enter": known = scene.Enter(rest); break;
        case "walk": scene.Walk(Number(1), Number(2), Number(3)); break;
        case "scroll": scene.Scroll(Number(1)); break;
        case "wait": scene.Wait(Number(1)); break;
        default: known = false; break;
    }
    if (!known)
    {
        Console.WriteLine("unknown: " + line);
        continue;
    }
    Console.WriteLine("showing: " + string.Join(" ", scene.Showing));
    foreach (var text in new[] { scene.manager.BD5Text, scene.manager.BD6Text })
        if (text.gameObject.activeInHierarchy)
            Console.WriteLine(text.gameObject.name + ": " + text.text);
    Console.WriteLine($"player: {scene.player.transform.position} heading {scene.Heading:F1}");
    Console.WriteLine($"camera: {Camera.main.transform.position} fov {Camera.main.fieldOfView:F1}");
}
