/*
 * Drives the game from a console: Main registers the scene builders, loads scene 0 at once and
 * passes each typed line to Run. Run splits the line into a command word and an argument and turns
 * it into input state, frames of time, a scene load or a printed report. Input commands only set
 * state, which scripts read on the next frame that wait or click runs. Positions come from
 * ScreenPoint, and status and where read the engine's live object list. An exception from a
 * command is printed after a question mark, and the loop reads on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The example host: registers the scenes, loads scene 0 and plays the game from typed commands, one a line
/// (see README.md), until quit, the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // Build index 0 is the scene registered as Menu, and Run builds it at once, so the first
        // typed command already finds its objects.
        Run("load 0");
        string line;
        // Quit is checked before reading, so no line is read after a script calls
        // Application.Quit; a null from ReadLine marks the end of input.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and reaches case null. The
        // argument is the rest joined by single spaces, which keeps names such as Main Camera
        // whole.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Engine.Run rounds the seconds to 0.02 s frames: wait 1 runs 50 frames and wait
                // 0.005 runs none.
                Engine.Run(Number(arg));
                break;
            case "hold":
            case "release":
                Input.SetKey(Enum.Parse<KeyCode>(arg), words[0] == "hold");
                break;
            case "click":
                // Click runs one frame with the button pressed and one after release, so a script
                // sees GetMouseButtonDown and then GetMouseButtonUp, because each frame's end
                // clears these flags.
                Input.mousePosition = ScreenPoint(words.Skip(1).ToArray());
                Input.SetMouseButton(true);
                Engine.Frame();
                Input.SetMouseButton(false);
                Engine.Frame();
                break;
            case "drag":
                // No frame runs here, so a later wait lets scripts see the held button; a second
                // drag only moves the pointer, because SetMouseButton ignores a press that is
                // already down.
                Input.mousePosition = ScreenPoint(words.Skip(1).ToArray());
                Input.SetMouseButton(true);
                break;
            case "drop":
                Input.SetMouseButton(false);
                break;
            case "touch":
                // As on a touch screen, the pointer follows the finger.
                Input.mousePosition = ScreenPoint(words.Skip(1).ToArray());
                Input.SetTouch(Input.mousePosition);
                break;
            case "lift":
                Input.SetTouch(null);
                break;
            case "ui":
                Engine.objects.Select(o => o.GetComponent<Button>()).First(b => b != null && b.gameObject.name == arg).Click();
                break;
            case "load":
                // load 2 and load Level2 reach the same scene; LoadPending builds it now rather
                // than at the end of a frame.
                if (int.TryParse(arg, out int index))
                {
                    SceneManager.LoadScene(index);
                }
                else
                {
                    SceneManager.LoadScene(arg);
                }
                Engine.LoadPending();
                break;
            case "status":
                Status();
                break;
            case "where":
                foreach (GameObject o in Engine.objects.Where(o => o.name == arg))
                {
                    Console.WriteLine(o.name + " " + o.transform.position + (o.activeSelf ? " active" : " inactive"));
                }
                break;
            case null:
                break;
            default:
                Console.WriteLine("? unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A screen point "X Y", a world point "X Y Z", or an object's name: its position on screen.
    /// </summary>
    static Vector3 ScreenPoint(string[] words)
    {
        // Two words with a numeric first word are a screen point, and three are a world point
        // projected by the main camera. Anything else is an object name, and a non-number after a
        // numeric first word throws.
        if (words.Length == 2 && float.TryParse(words[0], CultureInfo.InvariantCulture, out float x))
        {
            return new Vector3(x, Number(words[1]), 0);
        }
        if (words.Length == 3 && float.TryParse(words[0], CultureInfo.InvariantCulture, out x))
        {
            return Camera.main.WorldToScreenPoint(new Vector3(x, Number(words[1]), Number(words[2])));
        }
        string name = string.Join(" ", words);
        return Camera.main.WorldToScreenPoint(Engine.objects.First(o => o.name == name).transform.position);
    }

    static void Status()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.name + " (" + scene.buildIndex + ")");
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            Slider slider = o.GetComponent<Slider>();
            Button button = o.GetComponent<Button>();
            if (text != null && text.enabled)
            {
                Console.WriteLine(o.name + ": " + text.text);
            }
            if (slider != null)
            {
                Console.WriteLine(o.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + " of " + slider.maxValue);
            }
            // SpriteRenderer is tested first because it is also a Renderer, so a sprite object
            // prints its sprite rather than a material.
            if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                Console.WriteLine(o.name + " sprite: " + sprite.sprite?.name);
            }
            else if (o.GetComponent<Renderer>() is Renderer renderer)
            {
                float motion = renderer.material.GetFloat(Shader.PropertyToID("_MotionAmount"));
                Console.WriteLine(o.name + " material: " + renderer.material.name + ", _MotionAmount " + motion.ToString("0.###", CultureInfo.InvariantCulture));
            }
            if (button != null)
            {
                Console.WriteLine(o.name + (button.interactable ? ": interactable" : ": not interactable"));
            }
        }
    }
}
