/*
 * Reads commands from standard input and drives the game one fixed step at a time. Scene.Load
 * builds the scene and returns the canvas, and one frame runs before the first print. Each command
 * runs frames through Engine. PrintScreen then walks the active part of the canvas tree to show
 * texts, buttons and images, followed by the mixer's music volume and the toasts Engine holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Starts the game as its host would: loads the scene and runs frames, driven by typed commands
// until the input ends: "tap NAME" presses a button, "tap" taps the screen, "wait SECONDS" runs
// the game for that long. The screen is printed after each.
const float FrameTime = 1.0f / 30.0f;

var canvas = Scene.Load();
Engine.Frame(FrameTime);
PrintScreen();

string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so a blank line or extra spaces are skipped without an echo.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    if (words[0] == "wait")
    {
        var seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
        // Runs whole frames while the summed time is below the target: wait 0.1 runs about three
        // frames of 1/30 s, and float rounding can add one more.
        for (float time = 0; time < seconds; time += FrameTime)
            Engine.Frame(FrameTime);
    }
    else if (words[0] == "tap")
    {
        if (words.Length == 1)
            Engine.Tap();
        else
            Press(words[1]);
        Engine.Frame(FrameTime);
    }
    else
        Console.WriteLine("Commands: tap NAME, tap, wait SECONDS");
    PrintScreen();
}

// Yields root and then its descendants depth first, parent before children. An inactive object is
// skipped together with its whole subtree.
IEnumerable<Transform> ActiveTree(Transform root)
{
    if (!root.gameObject.activeInHierarchy)
        yield break;
    yield return root;
    for (int i = 0; i < root.childCount; i++)
        foreach (var child in ActiveTree(root.GetChild(i)))
            yield return child;
}

void Press(string name)
{
    // Takes the first object in tree order that has the name and an interactable Button. A
    // same-named object without a button, or with a disabled one, is passed over.
    var button = ActiveTree(canvas).Where(t => t.name == name).Select(t => t.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
    if (button == null)
        Console.WriteLine("No active button " + name);
    else
        button.onClick.Invoke();
}

string Shade(Color color) => color == Color.white ? "" : color == Color.red ? " (red)" : color == Color.grey ? " (greyed)" : " " + color;

void PrintScreen()
{
    foreach (var item in ActiveTree(canvas))
    {
        var text = item.GetComponent<Text>();
        var button = item.GetComponent<Button>();
        var image = item.GetComponent<Image>();
        if (text != null)
            Console.WriteLine("  " + item.parent.name + "/" + item.name + ": \"" + text.text + "\"" + Shade(text.color));
        if (button != null)
            Console.WriteLine("  [" + item.name + "]" + Shade(image.color) + (button.interactable ? "" : " (disabled)"));
        else if (image != null)
            Console.WriteLine("  " + item.name + (image.sprite != null ? ": " + image.sprite.name : ""));
    }
    Resources.Load<AudioMixer>("Audio/Mixers/Master").GetFloat("MusicVolume", out var volume);
    Console.WriteLine("  MusicVolume: " + volume + " dB");
    foreach (var label in Engine.Labels)
        Console.WriteLine("  Toast: " + label.text);
}
