using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game and its engine live in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the program: every static of the game and the engine back to its first value, a
/// PlayerPrefs file of its own, and the host at the Top scene.
/// </summary>
public sealed class Play
{
    /// <summary>The screen point of the hand area, and one inside each pile's drop box.</summary>
    public const string Hand = "300 200";
    public static readonly string[] Box = { "205 405", "270 405", "370 405", "205 370", "370 370", "205 300", "270 300", "370 300" };

    public readonly string Prefs;
    public readonly Host Host;

    public unsafe Play(string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
        // Clears each static and runs each static constructor's code again, as a new process would.
        foreach (Type type in typeof(Host).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (!type.ContainsGenericParameters && type.TypeInitializer != null)
            {
                ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }
        Host = new Host();
        Do("scene Top");
    }

    /// <summary>Runs a host command and fails on any error the scripts logged.</summary>
    public string Do(string command)
    {
        string output = Host.Do(command);
        Assert.DoesNotContain("ERROR", output);
        return output;
    }

    public string Scene
    {
        get { return Host.Scene; }
    }

    /// <summary>Waits in steps of half a second until the condition holds, for at most the given seconds.</summary>
    public string WaitFor(Func<bool> done, float seconds = 20)
    {
        string output = "";
        for (float t = 0; !done(); t += 0.5f)
        {
            Assert.True(t < seconds, "waited " + seconds + " s");
            output += Do("wait 0.5");
        }
        return output;
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Face(Card card)
    {
        return card.GetComponent<Renderer>().material.mainTexture.name;
    }
}
