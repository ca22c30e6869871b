// The host: does Unity's part for the game's scripts. It builds each scene's objects (Scenes.cs),
// runs the frame loop and turns typed commands into a user's taps, drags and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>Frames that pass after each command, so that what it started settles.</summary>
    const int SettleFrames = 5;
    const int DragFrames = 10;
    static readonly string White = new Color(1f, 1f, 1f).ToString();

    /// <summary>The button methods of the scene's objects.</summary>
    readonly Dictionary<GameObject, Action> taps = new Dictionary<GameObject, Action>();

    public Host()
    {
        Register();
    }

    public string Scene
    {
        get { return Engine.Scene; }
    }

    /// <summary>Carries out one command and returns what was logged and played meanwhile.</summary>
    public string Do(string line)
    {
        StringWriter output = new StringWriter();
        Engine.Output = output;
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string rest = line.Trim().Substring(command.Length).Trim();
        switch (command)
        {
            case "tap":
                Tap(rest);
                break;
            case "drag":
                Drag(words);
                break;
            case "hover":
                Act(Shown(rest), o => o.SendMessage("OnPointerEnter"));
                break;
            case "type":
                Act(Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<InputField>() != null), o =>
                {
                    o.GetComponent<InputField>().text = rest;
                    o.SendMessage("InputLogger");
                });
                break;
            case "key":
                if (Enum.TryParse(rest, true, out KeyCode key) && key != KeyCode.None)
                {
                    Input.keyDown = key;
                    Frames(SettleFrames);
                }
                else
                {
                    output.WriteLine("unknown key " + rest);
                }
                break;
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Frames((int)Math.Round(seconds / Time.deltaTime));
                }
                else
                {
                    output.WriteLine("wait S");
                }
                break;
            case "scene":
                Engine.Load(rest);
                Frames(SettleFrames);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("commands: tap NAME | drag NAME X Y | hover NAME | type [TEXT] | key K | wait S | scene NAME | show | quit; a card is named card N");
                break;
        }
        Engine.Output = Console.Out;
        return output.ToString();
    }

    /// <summary>
    /// A shown object by name, or a card by its index as "card N"; as on screen, where a pile's top
    /// card covers the rest, a card is reached through the highest card at its x and z.
    /// </summary>
    static GameObject Shown(string name)
    {
        if (name.StartsWith("card ") && int.TryParse(name.Substring(5), out int index))
        {
            GameObject card = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<Card>()?.index == index);
            if (card == null)
            {
                return null;
            }
            Vector3 p = card.transform.position;
            return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Card>() != null && o.transform.position.x == p.x && o.transform.position.z == p.z).OrderByDescending(o => o.transform.position.y).First();
        }
        return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    /// <summary>The mouse button is down for one frame, in which the object's handler runs.</summary>
    void Tap(string name)
    {
        Act(Shown(name), o =>
        {
            if (taps.TryGetValue(o, out Action click))
            {
                click();
            }
            else
            {
                o.SendMessage("OnPointerEnter");
                o.SendMessage("OnClick");
            }
        });
    }

    /// <summary>
    /// Press on the object, move the pointer to the screen point over a few frames calling its drag
    /// handler each frame, then release it there.
    /// </summary>
    void Drag(string[] words)
    {
        if (words.Length < 4 || !float.TryParse(words[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            Engine.Output.WriteLine("drag NAME X Y");
            return;
        }
        GameObject target = Shown(string.Join(" ", words[1..^2]));
        if (target == null || Camera.main == null)
        {
            Act(null, null);
            return;
        }
        Vector3 start = Camera.main.WorldToScreenPoint(target.transform.position);
        Input.mousePosition = new Vector3(start.x, start.y, 0);
        Input.buttonDown = true;
        Engine.Frame(null);
        for (int i = 1; i <= DragFrames; i++)
        {
            float t = (float)i / DragFrames;
            Input.mousePosition = new Vector3(start.x + (x - start.x) * t, start.y + (y - start.y) * t, 0);
            bool release = i == DragFrames;
            Engine.Frame(() =>
            {
                target.SendMessage("OnDrag");
                if (release)
                {
                    target.SendMessage("OnPointerUp");
                }
            });
        }
        Frames(SettleFrames);
    }

    /// <summary>Runs the handler in a frame with the mouse button down, then lets the scene settle.</summary>
    void Act(GameObject target, Action<GameObject> handler)
    {
        if (target == null)
        {
            Engine.Output.WriteLine("nothing shown by that name");
            return;
        }
        Input.buttonDown = true;
        Engine.Frame(() => handler(target));
        Frames(SettleFrames);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(null);
        }
    }

    /// <summary>
    /// The shown objects, each with its text, sprite or texture and, away from the origin, its
    /// position; a card with its state.
    /// </summary>
    static void Show(TextWriter output)
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy).OrderBy(o => o.GetComponent<Card>()?.index ?? -1))
        {
            Card card = o.GetComponent<Card>();
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Renderer renderer = o.GetComponent<Renderer>();
            if (card != null)
            {
                output.WriteLine("card " + card.index + ": pile " + card.yama_index1 + ", status " + card.status + (card.IsAppraisal ? ", appraised" : "") + ", face " + renderer.material.mainTexture + ", at " + o.transform.position);
            }
            else
            {
                Vector3 p = o.transform.position;
                output.WriteLine(o.name + (text != null ? " \"" + text.text.Replace("\n", " / ") + "\"" + (text.color.ToString() != White ? " " + text.color : "") : "") + (image?.sprite != null ? " sprite " + image.sprite : "") + (renderer?.material.mainTexture != null ? " texture " + renderer.material.mainTexture : "") + (p.x != 0 || p.y != 0 || p.z != 0 ? ", at " + p : ""));
            }
        }
    }
}
