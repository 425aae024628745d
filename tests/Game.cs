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

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
