// Console host: does the Unity engine's part for the scenes in Scenes.cs. It loads a scene, then
// plays it frame by frame from typed input, printing what is in the scene after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        string start = args.Length > 0 ? args[0] : "0";
        if (int.TryParse(start, out int index))
            SceneManager.LoadScene(index);
        else
            SceneManager.LoadScene(start);
        Engine.LoadPending();
        Print();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Print();
        }
    }

    // "[frames] token..." holds each button, key or Axis=value for that many frames;
    // "send Object Method [value]" plays a frame, then calls SendMessage as a UI button or
    // animation event would.
    public static void Play(string line)
    {
        var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (tokens.Count >= 3 && tokens[0] == "send")
        {
            Play("");
            Send(tokens);
            return;
        }
        var held = new List<string>();
        var axes = new Dictionary<string, float>();
        int frames = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out int count))
        {
            frames = count;
            tokens.RemoveAt(0);
        }
        foreach (string token in tokens.Select(t => t.Replace('_', ' ')))
        {
            string[] parts = token.Split('=');
            if (parts.Length == 2)
                axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            else
                held.Add(token);
        }
        for (int i = 0; i < frames; i++)
        {
            Input.SetFrame(held, axes);
            Engine.Frame();
        }
    }

    static void Send(List<string> tokens)
    {
        object value = null;
        if (tokens.Count > 3)
            value = int.TryParse(tokens[3], out int whole) ? whole : float.TryParse(tokens[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float real) ? real : tokens[3];
        GameObject target = GameObject.Find(tokens[1]);
        if (target == null)
            Debug.LogError("No object named " + tokens[1]);
        else
            target.SendMessage(tokens[2], value);
        // A scene load asked for by the call happens at the end of this frame.
        Engine.LoadPending();
    }

    static void Print()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2} scene {1} \"{2}\"", Time.time, scene.buildIndex, scene.name));
        foreach (GameObject root in scene.GetRootGameObjects())
            Print(root.transform, 1);
    }

    static void Print(Transform transform, int depth)
    {
        Console.WriteLine(new string(' ', depth * 2) + transform.name + " " + transform.position);
        for (int i = 0; i < transform.childCount; i++)
            Print(transform.GetChild(i), depth + 1);
    }
}
