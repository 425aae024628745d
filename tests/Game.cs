using UnityEngine;

/// <summary>Opens a scene through the start program as a new run of it would find the game: time running, the default sensitivity.</summary>
static class Game
{
    public static void Open(string scene)
    {
        Time.timeScale = 1f;
        GameUtilities.MouseSensitivity = 4f;
        Program.Open(scene);
    }

    /// <summary>Plays the commands, one a line, as the player types them.</summary>
    public static void Run(params string[] commands)
    {
        foreach (string command in commands) { Xunit.Assert.Null(Program.Run(command)); }
    }

    /// <summary>Plays the commands while the watcher hears every event of type T.</summary>
    public static void Watch<T>(System.Action<T> watcher, params string[] commands)
    {
        Subscription<T> watch = EventBus.Subscribe(watcher);
        try { Run(commands); }
        finally { EventBus.Unsubscribe(watch); }
    }

    /// <summary>What the game wrote (sounds, log lines) while the commands played.</summary>
    public static string Said(params string[] commands)
    {
        System.IO.TextWriter was = System.Console.Out;
        System.IO.StringWriter said = new System.IO.StringWriter();
        System.Console.SetOut(said);
        try { Run(commands); }
        finally { System.Console.SetOut(was); }
        return said.ToString();
    }

    /// <summary>The numbers to one decimal, as the frame step leaves them a little off.</summary>
    public static string Near(params float[] values)
        => string.Join(" ", System.Linq.Enumerable.Select(values, v => (System.MathF.Round(v, 1) + 0f).ToString(System.Globalization.CultureInfo.InvariantCulture)));

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static Transform Player => GameObject.Find("Player").transform;
    public static string Toast => Find<TMPro.TextMeshProUGUI>("Toast").text;

    /// <summary>Sets the player down at a point of the lane, at rest, to try the part ahead of it.</summary>
    public static void Put(float x, float z)
    {
        Player.position = new Vector3(x, 1, z);
        Find<Rigidbody>("Player").velocity = Vector3.zero;
    }
}
