/*
 * Reads commands from standard input one line at a time and hands each, trimmed, to Run, which
 * turns it into simulated input and most often runs one frame through PlayerLoop. Clicks and
 * hovers find their target among the visible texts by prefix and call the pointer handlers on it
 * and its children directly. The field hovered carries the last hovered object from one command to
 * the next, so a move to another object first sends that one an exit. The show command prints
 * Screen, a text picture of the visible texts and the scene's WorldScript.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: loads the title scene, runs frames of 1/60 s from commands read
/// on standard input, and prints what the player would see.
/// </summary>
public static class Program
{
    /// <summary>
    /// Null until the first hover command; afterwards, the object that last got pointer-enter
    /// events.
    /// </summary>
    static GameObject hovered;

    public static void Main()
    {
        Scenes.Register();
        PlayerLoop.LoadFirstScene(Scenes.Title);
        string line;
        // ReadLine returns null at end of input, which ends the loop, as does the application
        // starting to quit.
        while (!Application.IsQuitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // Only these three kinds are caught: "frames x" throws FormatException, an unknown
                // key name makes Enum.Parse throw ArgumentException, and "axis Horizontal" with no
                // value throws IndexOutOfRangeException; each prints "? " and the message, and
                // reading goes on.
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // Splits at the first space only, so "click Start Game right" gives the command "click"
        // and the rest "Start Game right".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "":
                break;
            case "frames":
                for (int i = int.Parse(rest); i > 0 && !Application.IsQuitting; i--)
                    PlayerLoop.RunFrame();
                break;
            case "press":
                Input.PressButton(rest);
                PlayerLoop.RunFrame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(rest));
                PlayerLoop.RunFrame();
                break;
            case "axis":
                string[] axis = rest.Split(' ');
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                break;
            case "type":
                (InputField.Focused ?? throw new ArgumentException("no input field has the focus")).text += rest;
                break;
            case "click":
                // A trailing " left" or " right" picks the side and is cut off: "click Play right"
                // targets "Play" 50 px right of its centre, while plain "click Play" falls on the
                // left side.
                bool right = rest.EndsWith(" right");
                string clickText = right || rest.EndsWith(" left") ? rest.Substring(0, rest.LastIndexOf(' ')) : rest;
                Text target = FindText(clickText);
                // The canvas's centre is at x = 350 on the screen; a click lands 50 px left or right of the text's centre.
                PointerEventData click = new PointerEventData { pressPosition = new Vector2(350 + target.transform.position.x + (right ? 50 : -50), 300 + target.transform.position.y) };
                foreach (IPointerClickHandler handler in target.GetComponentsInChildren<IPointerClickHandler>())
                    handler.OnPointerClick(click);
                PlayerLoop.RunFrame();
                break;
            case "hover":
                GameObject over = FindText(rest).gameObject;
                if (hovered != null && hovered != over)
                    foreach (IPointerExitHandler handler in hovered.GetComponentsInChildren<IPointerExitHandler>())
                        handler.OnPointerExit(new PointerEventData());
                foreach (IPointerEnterHandler handler in over.GetComponentsInChildren<IPointerEnterHandler>())
                    handler.OnPointerEnter(new PointerEventData());
                hovered = over;
                PlayerLoop.RunFrame();
                break;
            case "show":
                Console.Write(Screen());
                break;
            default:
                Console.WriteLine("? unknown command: " + line);
                break;
        }
    }

    static Text FindText(string start)
    {
        // Returns the first match in VisibleTexts order, so a short prefix matches the earliest
        // text that starts with it.
        return VisibleTexts().FirstOrDefault(t => t.text.StartsWith(start)) ?? throw new ArgumentException("no visible text starts with '" + start + "'");
    }

    static Text[] VisibleTexts()
    {
        // A text counts only if its object is active in the hierarchy, its Text component is
        // enabled and its string is not empty, so an empty cockpit message or stats line is left
        // out.
        return PlayerLoop.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text != string.Empty).ToArray();
    }

    /// <summary>
    /// The mode, each visible text, the ship's position and heading, and each entity of the level.
    /// </summary>
    public static string Screen()
    {
        WorldScript world = PlayerLoop.SceneObjects.Select(o => o.GetComponent<WorldScript>()).FirstOrDefault(w => w != null);
        string screen = world == null ? "Scene: Title\n" : "Mode: " + world.ActiveMode.GetType().Name + "\n";
        // Each colour channel is scaled to 0..255 and truncated: a good message's (0.25, 1, 0.25)
        // prints as #3FFF3F.
        foreach (Text t in VisibleTexts())
            screen += string.Format("  [{0}] #{1:X2}{2:X2}{3:X2}\n", t.text, (int)(t.color.r * 255), (int)(t.color.g * 255), (int)(t.color.b * 255));
        if (world == null)
            return screen;
        screen += "  Level number on the launch door: " + world.LaunchDoorLevelNum.GetComponent<TextMesh>().text + "\n";
        Transform ship = world.PrimaryCamera.transform;
        screen += string.Format("  Ship at {0}, heading {1}, up {2}, speed {3:F1}, height over ground {4:F1}\n", ship.position, ship.forward, ship.up, world.ShipVelocity, world.GroundDistance);
        // Entities are listed only while their group is active, and NonAtmosphereMode.Enter turns
        // it off.
        if (world.WorldEntityGroup.gameObject.activeInHierarchy)
            foreach (WorldEntity e in world.Entities.Where(e => !e.IsDestroyed()))
                screen += string.Format("  {0} at {1}, {2:F1} away\n", e.ObjectC.name, e.Position, e.DistanceToPlayer());
        return screen;
    }
}
