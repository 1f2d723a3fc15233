using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a game through the host's scene, with empty PlayerPrefs, online, and keeps what
/// the game prints (sounds, ads, events).
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(3);
        Host.Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected static player GM => GameObject.Find("GM").GetComponent<player>();

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static string State(GameObject go) => go.GetComponent<Animator>().currentState;

    protected static Ball[] Balls => GameObject.Find("主体").transform.Cast<Transform>().Select(t => t.GetComponent<Ball>()).ToArray();

    protected static Ball Waiting => Balls.SingleOrDefault(b => b.等待);

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        var s = printed.ToString();
        printed.GetStringBuilder().Clear();
        return s;
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands)
        {
            Host.Execute(c);
        }
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            if (condition())
            {
                return true;
            }
            Engine.Frame();
        }
        return condition();
    }

    /// <summary>Takes the start balls out of the box, so that a test's own balls meet only each other.</summary>
    protected static void ClearBox()
    {
        Run("wait 0.02");
        foreach (var b in Balls.Where(b => !b.等待))
        {
            UnityEngine.Object.Destroy(b.gameObject);
        }
        Run("wait 0.02");
    }

    /// <summary>A ball of the tier in the box, made as a merge makes one.</summary>
    protected static Ball Place(int tier, float x, float y, GameObject prefab = null)
    {
        var go = UnityEngine.Object.Instantiate(prefab ?? GM.球[tier]);
        go.transform.position = new Vector3(x, y);
        go.transform.parent = GameObject.Find("主体").transform;
        return go.GetComponent<Ball>();
    }
}
