/*
 * Starts Unity's part (prefabs, scenes, MainMenu first) and carries out the host's commands,
 * each followed by a frame.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Drives the game from console text. Start resets the engine, sizes the screen, registers the
/// scenes and prefabs, loads MainMenu and runs one frame. After that, each Command acts on the live
/// scene and advances at least one frame, so input set through Input reaches the scripts in that
/// frame. Tap and Wait run frames of their own, and Show prints an indented tree of objects with
/// their button state, visible text and playing animation. Quit only sends OnApplicationQuit and
/// leaves saving to the caller.
/// </summary>
public static class Host
{
    public static void Start(bool smallScreen)
    {
        Engine.Reset();
        Screen.width = smallScreen ? 480 : 960;
        Screen.height = smallScreen ? 320 : 640;
        // Cleared so that a quit left over from an earlier run doesn't end the command loop at
        // once.
        Application.quitRequested = false;
        // Registration has to come before LoadScene, which needs the MainMenu builder to exist.
        Scenes.Register();
        Engine.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static void Quit()
    {
        Engine.Send("OnApplicationQuit");
    }

    public static void Wait(float seconds)
    {
        // Runs whole frames until the elapsed time reaches seconds: with frameTime 0.25, a wait of
        // 1 runs 4 frames and a wait of 0.3 runs 2.
        for (float t = 0; t < seconds; t += Engine.frameTime)
        {
            Engine.Frame();
        }
    }

    // Returns false for quit.
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        float x = 0, y = 0;
        // True only when the second word parses and, if there is a third word, that parses too.
        // InvariantCulture reads 1.5 the same in any locale.
        bool numbers = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y));
        if (verb == "quit")
        {
            return false;
        }
        if (verb == "press" && words.Length == 2)
        {
            GameObject go = Engine.Find(words[1]);
            UIButton button = go ? go.GetComponent<UIButton>() : null;
            if (!button)
            {
                Console.WriteLine("no button " + words[1]);
            }
            else if (!button.Press())
            {
                Console.WriteLine(words[1] + " is disabled");
            }
        }
        else if (verb == "tap" && words.Length == 3 && numbers)
        {
            Tap(x, y);
            // Tap has already run its own three frames, so it returns before the shared frame
            // below.
            return true;
        }
        else if (verb == "back")
        {
            // The key is set before the frame at the end, so scripts see Escape during that frame.
            Input.SetKeyDown(KeyCode.Escape);
        }
        else if (verb == "resume")
        {
            Engine.Send("OnApplicationPause", false);
        }
        else if (verb == "wait" && words.Length == 2 && numbers)
        {
            Wait(x);
        }
        else if (verb == "show")
        {
            foreach (GameObject go in Engine.Active())
            {
                // With a name, every active object of that name is printed; without one, only
                // roots are, since Show descends into children itself.
                if (words.Length > 1 ? go.name == words[1] : go.transform.parent == null)
                {
                    Show(go, "");
                }
            }
        }
        else if (verb != "")
        {
            // Any other verb prints this help. An empty line falls through to here and just runs a
            // frame.
            Console.WriteLine("commands: press NAME, tap X Y, back, resume, wait S, show [NAME], quit");
        }
        Engine.Frame();
        return true;
    }

    // Touches the screen at world point x, y: down, held, up.
    public static void Tap(float x, float y)
    {
        // Input takes screen coordinates, so the world point is converted through the main camera
        // first.
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Input.SetMouse(screen, true, true, false);
        Engine.Frame();
        Input.SetMouse(screen, false, true, false);
        Engine.Frame();
        Input.SetMouse(screen, false, false, true);
        Engine.Frame();
    }

    private static void Show(GameObject go, string indent)
    {
        string line = indent + go.name + " " + go.transform.position;
        UIButton button = go.GetComponent<UIButton>();
        if (button)
        {
            line += button.controlIsEnabled ? " [enabled]" : " [disabled]";
        }
        SpriteText text = go.GetComponent<SpriteText>();
        if (text && !text.hidden)
        {
            line += " \"" + text.text + "\"";
        }
        PackedSprite sprite = go.GetComponent<PackedSprite>();
        if (sprite && sprite.playingAnim != "")
        {
            line += " anim:" + sprite.playingAnim;
        }
        Console.WriteLine(line);
        // GetComponentsInChildren yields every descendant, so the parent test keeps only direct
        // children; each level down is indented two more spaces.
        foreach (Transform child in go.GetComponentsInChildren<Transform>())
        {
            if (child.parent == go.transform)
            {
                Show(child.gameObject, indent + "  ");
            }
        }
    }
}
