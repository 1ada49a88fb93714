/*
 * Runs the game headless from the console: it points ID_CHECK_URL at a local ID-check server when
 * the variable is unset, resets the engine, builds the boot scene and runs 0.2 s before printing
 * the screen. Then each command line goes to Do, which returns an error text or null, and null
 * prints the screen again. Tap and Drag send UI objects, those with a RectTransform, through
 * EventSystem, and move the simulated mouse for other objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds the boot scene, runs the player loop and reads typed commands, each standing for what a player
/// does (tap NAME, drag NAME X Y, type NAME TEXT, wait SECONDS, quit); after each it prints the screen.
/// </summary>
public static class Start
{
    /// <summary>
    /// Step size for every Engine.Run and Engine.Step call in this class, 30 frames a second.
    /// </summary>
    const float Frame = 1f / 30f;

    public static void Main()
    {
        // A URL already set outside the process is kept.
        if (Environment.GetEnvironmentVariable("ID_CHECK_URL") == null)
        {
            // The ID-check service's stand-in, knowing an adult and a minor to certify as.
            IdCheck.IdCheckServer idCheck = new IdCheck.IdCheckServer(("110105199003071239", "张三"), ("440304201506012346", "李小明"));
            Environment.SetEnvironmentVariable("ID_CHECK_URL", idCheck.Url);
            Console.WriteLine("ID check at " + idCheck.Url + ": 张三 110105199003071239, 李小明 440304201506012346");
        }
        Engine.Reset();
        BootScene.Build();
        Engine.Run(0.2f, Frame);
        Console.WriteLine(Screen());
        string line;
        // The loop ends on a quit request, at end of input, or on the word quit.
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            // At most two parts, so the rest keeps its inner spaces: "type Name hello world" gives
            // "type" and "Name hello world".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Do(words[0], words.Length > 1 ? words[1] : "") ?? Screen());
        }
    }

    /// <summary>Carries out one command; returns an error text, or null when done.</summary>
    public static string Do(string verb, string rest)
    {
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (verb)
        {
            case "wait":
                // Invariant culture, so "wait 1.5" means one and a half seconds in any locale.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture), Frame);
                return null;
            case "tap":
                // The whole rest is the name, so a suffix like "Level(Clone)#2" reaches Find
                // unchanged.
                return Tap(Find(rest), rest);
            case "drag":
                return Drag(Find(args[0]), args[0], float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
            case "type":
                GameObject field = Find(args[0]);
                if (field == null || field.GetComponent<InputField>() == null)
                {
                    return "no input field named " + args[0];
                }
                // The text after the name: rest "Name hello world" gives "hello world".
                field.GetComponent<InputField>().text = rest.Substring(args[0].Length).Trim();
                // A short run lets code that reacts to the new text update before the screen
                // prints.
                Engine.Run(0.1f, Frame);
                return null;
            default:
                return "commands: tap NAME, drag NAME X Y, type NAME TEXT, wait SECONDS, quit (NAME#N: the N-th of that name)";
        }
    }

    /// <summary>The last made active object of that name; NAME#N is the N-th, for items of one name (Level(Clone)#2).</summary>
    static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // FindObjectsOfType returns only active objects; the name must match exactly.
        GameObject[] found = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == parts[0]).ToArray();
        // "Level(Clone)#2" gives n = 2 and the second match, or null when there are fewer than
        // two; a suffix that is not a number falls back to the last match.
        return parts.Length == 2 && int.TryParse(parts[1], out int n) ? found.ElementAtOrDefault(n - 1) : found.LastOrDefault();
    }

    static string Tap(GameObject target, string name)
    {
        if (target == null)
        {
            return "nothing active named " + name;
        }
        if (target.transform is RectTransform)
        {
            EventSystem.Tap(target);
            Engine.Run(0.3f, Frame);
            return null;
        }
        // Pressed and released on separate frames, so code that polls Input sees both.
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position));
        Input.PressMouse();
        Engine.Step(Frame);
        Input.ReleaseMouse();
        Engine.Run(0.3f, Frame);
        return null;
    }

    static string Drag(GameObject target, string name, float x, float y)
    {
        if (target == null)
        {
            return "nothing active named " + name;
        }
        Vector3 from = Camera.main.WorldToScreenPoint(target.transform.position);
        // The drop point is taken at z 0 in world space.
        Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        // A UI object without a drag handler is swiped with the mouse, for code that reads Input (the pickers' paging).
        if (target.transform is RectTransform && EventSystem.Drag(target, from, to))
        {
            Engine.Run(0.3f, Frame);
            return null;
        }
        Input.SetMousePosition(from);
        Input.PressMouse();
        Engine.Step(Frame);
        // Ten frames, each moving a tenth of the way; i = 5 puts the mouse at the midpoint.
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMousePosition(Vector3.Lerp(from, to, i / 10f));
            Engine.Step(Frame);
        }
        Input.ReleaseMouse();
        Engine.Run(0.3f, Frame);
        return null;
    }

    /// <summary>The active UI objects as an indented tree, with the text each shows.</summary>
    public static string Screen()
    {
        // The first line is the active scene's name in brackets.
        StringBuilder sb = new StringBuilder("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]\n");
        // Only root transforms start a walk; Print follows the children.
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            Print(root, 0, sb);
        }
        return sb.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        // An object without a RectTransform prints nothing, but its children are still walked at
        // the same depth.
        if (t is RectTransform)
        {
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            Text text = t.GetComponent<Text>();
            InputField input = t.GetComponent<InputField>();
            Toggle toggle = t.GetComponent<Toggle>();
            Button button = t.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(button.interactable && button.enabled ? " [button]" : " [button, disabled]");
            }
            UIToggle uiToggle = t.GetComponent<UIToggle>();
            if (toggle != null || uiToggle != null)
            {
                // When an object has both components, Toggle's state is the one printed.
                sb.Append((toggle != null ? toggle.isOn : uiToggle.isOn) ? " [on]" : " [off]");
            }
            if (input != null)
            {
                sb.Append(" [input: " + input.text + "]");
            }
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                // Newlines become spaces so each object stays on one line.
                sb.Append(" \"" + text.text.Replace("\n", " ") + "\"");
            }
            sb.Append('\n');
            depth++;
        }
        foreach (Transform child in t)
        {
            Print(child, depth, sb);
        }
    }
}
