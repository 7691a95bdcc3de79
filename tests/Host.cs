using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the host's scenes and plays typed lines through the host, as at its console.
static class Host
{
    static Host() { Scenes.Register(); }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.LoadPending();
        Input.SetFrame(new string[0], new Dictionary<string, float>());
    }

    // Plays each line as the host does and returns what was printed meanwhile.
    public static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
            Program.Play(line);
        return output.ToString();
    }

    public static int ActiveScene => SceneManager.GetActiveScene().buildIndex;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    public static int Count(string text, string line) => Regex.Matches(text, Regex.Escape(line)).Count;

    // A field by name, private or inherited ones too.
    public static FieldInfo Field(object target, string name)
    {
        FieldInfo field = null;
        for (Type type = target.GetType(); field == null; type = type.BaseType)
            field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return field;
    }
}
