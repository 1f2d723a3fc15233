// The start: does the engine's part of a Unity player on the engine stand-in. It loads the scene,
// runs frames, and takes a player's input, one command a line on standard input:
//   wait S | press X Y | release | click OBJECT METHOD [ARG] | type OBJECT TEXT
//   set OBJECT FIELD VALUE | get OBJECT FIELD | show
// An optional first argument seeds Random.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        // PlayerPrefs live beside Host.dll between starts; the player writes them when its input ends.
        PlayerPrefs.Load(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Execute(line);
        }
        PlayerPrefs.Save();
    }

    public static void Start() => Engine.Load(GameScene.Build);

    public static void Execute(string line)
    {
        var w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            switch (w[0])
            {
                case "wait":
                    Engine.Run(Number(w[1]));
                    return;
                case "press":
                    Input.Press(Number(w[1]), Number(w[2]));
                    return;
                case "release":
                    Input.Release();
                    return;
                case "show":
                    Show();
                    return;
                case "click":
                case "type":
                case "set":
                case "get":
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    return;
            }
            var go = GameObject.Find(w[1]);
            if (go == null)
            {
                Console.WriteLine("no object: " + w[1]);
                return;
            }
            if (w[0] == "type")
            {
                go.GetComponent<Text>().text = string.Join(" ", w.Skip(2));
                return;
            }
            if (w[0] == "click")
            {
                Click(go, w[2], w.Length > 3 ? w[3] : null);
                return;
            }
            var script = go.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetField(w[2]) != null);
            if (script == null)
            {
                Console.WriteLine($"no field: {w[1]}.{w[2]}");
                return;
            }
            var field = script.GetType().GetField(w[2]);
            if (w[0] == "set")
            {
                field.SetValue(script, Convert.ChangeType(w[3], field.FieldType, CultureInfo.InvariantCulture));
            }
            Console.WriteLine($"{w[1]}.{w[2]} = {field.GetValue(script)}");
        }
        catch (Exception e)
        {
            Console.WriteLine($"bad command: {line} ({e.Message})");
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A UI button: calls the method on the object's scripts, with one int or string argument if given.
    static void Click(GameObject go, string method, string arg)
    {
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            var m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && (arg == null ? x.GetParameters().All(p => p.IsOptional) : x.GetParameters().Length == 1));
            if (m == null)
            {
                continue;
            }
            var ps = m.GetParameters();
            var args = ps.Select(p => arg == null ? p.DefaultValue : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"exception in {script.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
            return;
        }
        Console.WriteLine($"no method: {go.name}.{method}");
    }

    // The screen: every active object's text, each Animator's current state, the balls in 主体.
    static void Show()
    {
        foreach (var go in Engine.SceneObjects.Where(g => g.activeInHierarchy).ToArray())
        {
            var text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMeshPro>()?.text;
            if (!string.IsNullOrEmpty(text))
            {
                Console.WriteLine($"{go.name}: {text}");
            }
            var animator = go.GetComponent<Animator>();
            if (animator != null && animator.currentState != "")
            {
                // A dice shows the face of Image whose CanvasGroup is seen.
                var face = go.GetComponent<touzi>() ? go.transform.Find("Image").Cast<Transform>().FirstOrDefault(c => c.GetComponent<CanvasGroup>().alpha == 1) : null;
                Console.WriteLine($"{go.name} [{animator.currentState}]" + (face ? " face " + face.gameObject.name : ""));
            }
        }
        foreach (Transform t in GameObject.Find("主体").transform)
        {
            // A red packet's picture 红包图N names the tier it wants.
            var picture = t.Find("当前图")?.GetComponent<SpriteRenderer>().sprite;
            Console.WriteLine($"ball {t.GetComponent<Ball>().类型} at {(Vector2)t.position}" + (picture ? " " + picture.name : ""));
        }
    }
}
