using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Object = UnityEngine.Object;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: opens a scene (MainMenu when none is named) as pressing Play in the editor would,
/// plays it at 60 frames a second of game time, takes the player's input from standard input one
/// command a line, and after each command prints what the player would see.
/// </summary>
public static class Program
{
    public const float Frame = 1 / 60f;

    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "MainMenu");
        Console.WriteLine(Status());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) { continue; }
            Console.WriteLine("> " + line);
            Console.WriteLine(Run(line) ?? Status());
        }
        if (Application.quitRequested) { Console.WriteLine("The game quit."); }
    }

    /// <summary>Registers the scenes, opens the named one and plays its first frame.</summary>
    public static void Open(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Play(new KeyCode[0], 1);
    }

    /// <summary>Plays one command; returns why it can't be read (and plays nothing), or null.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] none = new KeyCode[0];
        Action play;
        try
        {
            switch (w[0])
            {
                case "hold": { KeyCode[] keys = Keys(w[1]); int frames = Frames(w[2]); play = () => Play(keys, frames); break; }
                case "press": { KeyCode[] keys = Keys(w[1]); play = () => Play(keys, 1); break; }
                case "look": { float x = Number(w[1]), y = Number(w[2]); int frames = w.Length > 3 ? Frames(w[3]) : 1; play = () => Play(none, frames, x, y); break; }
                case "scroll": { float scroll = Number(w[1]); play = () => Play(none, 1, 0, 0, scroll); break; }
                case "wait": { int frames = Frames(w[1]); play = () => Play(none, frames); break; }
                case "click": { Button button = Find<Button>(w[1]); play = button.onClick.Invoke; break; }
                case "type": { TMP_InputField field = Find<TMP_InputField>(w[1]); play = () => field.Type(string.Join(" ", w.Skip(2))); break; }
                case "slide": { Slider slider = Find<Slider>(w[1]); float value = Number(w[2]); play = () => slider.value = value; break; }
                case "select": { TMP_Dropdown dropdown = Find<TMP_Dropdown>(w[1]); int index = int.Parse(w[2]); play = () => dropdown.value = index; break; }
                default: throw new FormatException("no such command");
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            return "Can't read \"" + line + "\": " + e.Message;
        }
        play();
        // A frame after each command, so that what it started takes effect.
        Play(none, 0);
        return null;
    }

    /// <summary>Holds the keys and moves the mouse for that many frames, then lets go for one frame.</summary>
    public static void Play(IEnumerable<KeyCode> keys, int frames, float mouseX = 0, float mouseY = 0, float scroll = 0)
    {
        Input.Set(keys, mouseX, mouseY, scroll);
        for (int i = 0; i < frames; i++) { Engine.Step(Frame); }
        Input.Set(new KeyCode[0]);
        Engine.Step(Frame);
    }

    static KeyCode[] Keys(string keys) => keys.Split('+').Select(k => Enum.TryParse(k, true, out KeyCode key) && Enum.IsDefined(key) ? key : throw new FormatException("no key " + k)).ToArray();
    static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
    static int Frames(string seconds) => Math.Max(1, (int)Math.Round(Number(seconds) / Frame));

    static T Find<T>(string name) => GameObject.Find(name) is GameObject g && g.GetComponent<T>() is T found ? found : throw new FormatException("no active " + typeof(T).Name + " named " + name);

    /// <summary>A few lines of what the player would see.</summary>
    public static string Status()
    {
        StringBuilder s = new StringBuilder();
        s.Append("scene " + Engine.sceneName + (Time.timeScale == 0 ? ", paused" : ", running") + ", cursor " + Cursor.lockState);
        s.Append(", buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
        foreach (TextMeshProUGUI t in Object.FindObjectsOfType<TextMeshProUGUI>()) { s.Append("\n" + t.gameObject.name + ": \"" + t.text + "\" in " + t.color); }
        foreach (TMP_InputField f in Object.FindObjectsOfType<TMP_InputField>()) { s.Append("\n" + f.gameObject.name + " field: \"" + f.text + "\""); }
        GameObject player = GameObject.Find("Player");
        if (player == null) { return s.ToString(); }
        Rigidbody body = player.GetComponent<Rigidbody>();
        s.Append("\nplayer at " + body.position + ", velocity " + body.velocity + ", yaw " + player.transform.localEulerAngles.y.ToString("0")
            + ", pitch " + ((Camera.main.transform.localEulerAngles.x + 180) % 360 - 180).ToString("0") + ", background " + Camera.main.backgroundColor);
        s.Append("\npainted: " + string.Join(", ", Object.FindObjectsOfType<SplitTexture>().Select(b => b.gameObject.name + " " + Painted(b.GetComponent<Renderer>()) + " px")));
        ParticleSystem particles = Object.FindObjectsOfType<ParticleSystem>().First();
        s.Append("\nparticles " + particles.emitted + " (last " + particles.startColor + "), music " + (Object.FindObjectsOfType<AudioSource>()[0].isPlaying ? "playing" : "paused")
            + ", scan sound " + (Object.FindObjectsOfType<AudioSource>()[1].isPlaying ? "playing" : "off")
            + ", cursor scale " + Object.FindObjectsOfType<UpdateCursorSize>(true)[0].transform.localScale.x.ToString("0.00")
            + ", compass " + Object.FindObjectsOfType<RawImage>(true)[0].uvRect.x.ToString("0.00"));
        Slider slider = Object.FindObjectsOfType<Slider>(true)[0];
        s.Append("\nsensitivity: slider " + slider.value.ToString("0.00") + ", text \"" + Object.FindObjectsOfType<TMP_InputField>(true)[0].text
            + "\", in force " + GameUtilities.MouseSensitivity.ToString("0.00"));
        return s.ToString();
    }

    /// <summary>The pixels of the block's texture that are no longer blank.</summary>
    public static int Painted(Renderer renderer) => ((Texture2D)renderer.sharedMaterial.mainTexture).GetPixels().Count(p => p.a > 0);
}
