// The start: plays the host's part. Typed commands, one a line, become mouse, key and button input and frames;
// after each the scene is printed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // A menu's QuitGame raises Application.quitting, and here that ends the process.
        Application.quitting += () => Environment.Exit(0);
        Game.Start();
        Show();
        // The scene is printed after every line, even an unknown command, and the loop ends when
        // input runs out.
        for (string line; (line = Console.ReadLine()) != null; Show())
        {
            // The split makes at most three parts, so the last part keeps its spaces: "press
            // LoadScene Piglet Arena" passes "Piglet Arena" as one argument.
            var words = line.Split(' ', 3);
            switch (words[0])
            {
                case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2])); break;
                // Frame clears Input.pressed at its end, so a click or Escape counts only during
                // the next frame.
                case "click": Input.pressed.Add(KeyCode.Mouse0); break;
                case "esc": Input.pressed.Add(KeyCode.Escape); break;
                case "run": for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame(); break;
                case "press": Press(words[1], words.Length > 2 ? words[2] : null); break;
                default: Console.WriteLine("commands: mouse X Y, click, esc, run N, press METHOD [ARG]"); break;
            }
        }
    }

    static void Press(string method, string arg)
    {
        // "true" or "false" becomes a bool, so "press ShowLevels true" matches ShowLevels(bool).
        // Other text stays a string, and no argument selects a parameterless overload.
        object[] args = arg == null ? new object[0] : bool.TryParse(arg, out bool b) ? new object[] { b } : new object[] { arg };
        var types = args.Select(a => a.GetType()).ToArray();
        foreach (var o in Engine.objects)
        {
            MonoBehaviour menu = o.GetComponent<MainMenuFunctions>();
            menu ??= o.GetComponent<PauseMenuFunctions>();
            // GetMethod matches the parameter types exactly. The first object in Engine.objects
            // whose menu component has the method takes the press.
            var button = menu?.GetType().GetMethod(method, types);
            if (button != null)
            {
                button.Invoke(menu, args);
                return;
            }
        }
        Console.WriteLine($"no menu has {method}");
    }

    static void Show()
    {
        Console.WriteLine($"{SceneManager.GetActiveScene().name}  time {Time.time:0.00}  timeScale {Time.timeScale}");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var p = o.transform.position;
            var text = o.GetComponent<Text>() is Text t ? $"  \"{t.text}\"" : "";
            Console.WriteLine($"  {o.name} ({p.x:0.00}, {p.y:0.00}) {o.transform.rotation.eulerAngles.z:0}°{text}");
        }
    }
}
