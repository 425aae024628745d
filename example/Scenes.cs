/*
 * Registers three scene builders with Engine; each builder makes the scene's GameObjects and sets
 * component fields through Engine.Set, and fields that name no real field throw ArgumentException.
 * Program.Open calls Register and then SceneManager.LoadScene, which runs a builder while Engine's
 * loading flag holds back Awake, so every object is built and wired before any Awake runs. Place,
 * Trigger and Block are the shared helpers for position, scale and parenting.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes hold, built in code out of src/'s components with their fields set as the
/// scene files would set them. The level is a floor with a lane along x = 3 that runs past each
/// part in turn; the scan blocks stand around the spawn.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// AddScene stores each builder by name and replaces any earlier one, so calling this again, as
    /// each Open does, is harmless.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GameScene", GameScene);
        Engine.AddScene("Samples", Samples);
    }

    /// <summary>
    /// The click command reaches these buttons by their names through GameObject.Find, so the names
    /// are what the player types.
    /// </summary>
    static void MainMenu()
    {
        new GameObject("Play", typeof(Button), typeof(StartGame));
        new GameObject("Quit", typeof(Button), typeof(QuitGame));
    }

    /// <summary>
    /// The player is 1 by 2 by 1 with its centre at y = 1, so its bottom rests at y = 0, on the
    /// floor's top face.
    /// </summary>
    static void GameScene()
    {
        // The player, its camera and the origin of the scan rays.
        GameObject player = Place(new GameObject("Player", typeof(BoxCollider), typeof(Rigidbody)), null, 0, 1, 0, 1, 2, 1);
        // Camera.main looks for the MainCamera tag, and Status reads the camera through it.
        player.tag = "Player";
        GameObject camera = Place(new GameObject("Camera", typeof(Camera)), player, 0, 0.3f, 0);
        camera.tag = "MainCamera";
        GameObject rayOrigin = Place(new GameObject("RayOrigin"), camera, 0, 0, 0);
        player.AddComponent<PlayerMove>();
        player.AddComponent<PlayerView>();
        player.AddComponent<CheckpointManager>();
        // The field name must match a field of CastRays, or Set throws.
        player.AddComponent<CastRays>().Set("RayOrigin", rayOrigin.transform);

        // The escape menu, hidden until the game pauses.
        GameObject escapeMenu = new GameObject("EscapeMenu");
        // Objects under the escape menu are inactive once it is hidden, so GameObject.Find, and
        // with it the click command, cannot reach them until the game pauses.
        Place(new GameObject("Resume", typeof(Button), typeof(ResumeGame)), escapeMenu, 0, 0, 0);
        Place(new GameObject("MainMenu", typeof(Button), typeof(ReturnToMainMenu)), escapeMenu, 0, 0, 0);
        Place(new GameObject("Quit", typeof(Button), typeof(QuitGame)), escapeMenu, 0, 0, 0);
        GameObject sensitivity = Place(new GameObject("Sensitivity", typeof(Slider), typeof(OnSensitivityChange)), escapeMenu, 0, 0, 0);
        Slider slider = sensitivity.GetComponent<Slider>();
        // The limits are set before the value because SetValueWithoutNotify clamps to them: with
        // the default maximum of 1, the value 4 would have become 1. Setting it without notify
        // keeps onValueChanged listeners from firing while the scene is built.
        slider.minValue = 0.5f;
        slider.maxValue = 10f;
        slider.SetValueWithoutNotify(4f);
        Place(new GameObject("SensitivityText", typeof(TMP_InputField)), sensitivity, 0, 0, 0);
        escapeMenu.SetActive(false);

        // The managers: sound, painting, particles, pause and frame rate.
        GameObject manager = new GameObject("Manager", typeof(AudioSource));
        manager.GetComponent<AudioSource>().clip = new AudioClip { name = "music" };
        manager.GetComponent<AudioSource>().Play();
        AudioSource scanSource = Place(new GameObject("ScanSound", typeof(AudioSource)), manager, 0, 0, 0).GetComponent<AudioSource>();
        scanSource.clip = new AudioClip { name = "scan" };
        // Each Set returns the component, which lets the four fields be set in one chain.
        manager.AddComponent<AudioManager>().Set("jumpSound", new AudioClip { name = "jump" })
            .Set("collectibleSound", new AudioClip { name = "collectible" })
            .Set("trampolineSound", new AudioClip { name = "trampoline" }).Set("scanSource", scanSource);
        manager.AddComponent<DrawColors>();
        manager.AddComponent<ParticleSystem>();
        manager.AddComponent<ParticleSystemManager>();
        manager.AddComponent<EscapeManager>().Set("escapeMenu", escapeMenu);
        manager.AddComponent<ZALVATOHelper>();

        // The HUD: the scan cursor, the compass and the toasts at the bottom.
        GameObject hud = new GameObject("HUD", typeof(Canvas), typeof(HideOnPause));
        Place(new GameObject("Cursor", typeof(RectTransform), typeof(UpdateCursorSize)), hud, 0, 0, 0);
        Place(new GameObject("Compass", typeof(RawImage)), hud, 0, 0, 0).AddComponent<IsCompass>().Set("player", player.transform);
        Place(new GameObject("Toast", typeof(TextMeshProUGUI), typeof(ToastManager)), hud, 0, -0.9f, 0);

        // The level. Blocks have a blank 150x150 texture, a 3x3 atlas of 50-pixel cells.
        Place(new GameObject("Floor", typeof(BoxCollider)), null, 0, -0.5f, 14, 12, 1, 52);
        // A single material, and so a single texture, is shared by all four blocks.
        Material dark = new Material { name = "Dark", mainTexture = new Texture2D(150, 150, TextureFormat.RGBA32, 1, false) };
        // BlockLeft spans x from -2 to 0 and BlockRight from 0 to 2, so the two meet at x = 0
        // between z = 4 and 5.
        Block("BlockLeft", dark, -1, 1.5f, 4.5f, 2, 3, 1, Color.red, new Color(0, 0, 1));
        Block("BlockRight", dark, 1, 1.5f, 4.5f, 2, 3, 1, new Color(0, 1, 0));
        Block("BlockPlain", dark, -4, 1.5f, 0, 1, 3, 2);
        Block("BlockFar", dark, 0, 1.5f, -9.5f, 2, 3, 1, new Color(1, 1, 0));
        // Along the lane the parts stand in order at z = 0, 7, 10, 14, 20, 25, 30 and 36.
        Trigger("Tutorial", null, 3, 1, 0, 2, 2, 2).AddComponent<ShowTutorialMessage>()
            .Set("message", "Hold the left mouse button to scan").Set("keyToWaitFor", KeyCode.Mouse0);
        Trigger("RayCountCollectible", null, 3, 1, 7, 1, 1, 1).AddComponent<IsRayCountCollectible>();
        Trigger("DotSizeCollectible", null, 3, 1, 10, 1, 1, 1).AddComponent<IsDotSizeCollectible>();
        // With a height of 0.5 at y = 0.25, the pad spans y from 0 to 0.5, lying on the floor.
        Trigger("SpeedBoost", null, 3, 0.25f, 14, 2, 0.5f, 3).AddComponent<IsSpeedBoost>();
        Trigger("Trampoline", null, 3, 0.25f, 20, 2, 0.5f, 2).AddComponent<IsTrampoline>();
        Trigger("Checkpoint", null, 3, 1, 25, 2, 2, 2).AddComponent<SetCheckpoint>().Set("checkpointMsg", "Checkpoint reached!");
        // The platform is solid rather than a trigger, so the physics step can stop the player on
        // it.
        GameObject platform = Place(new GameObject("Platform", typeof(BoxCollider)), null, 3, 0.25f, 30, 3, 0.5f, 3);
        platform.AddComponent<HasSinosoidalMovement>().Set("magnitude", 2f);
        // As a child, its box scales with the platform's 3 by 0.5 by 3. That makes it 3 by 2 by 3,
        // centred 1.25 above the platform's centre, so it spans y from 0.5, the platform's top, up
        // to 2.5.
        Trigger("PlatformCarrier", platform, 0, 2.5f, 0, 1, 4, 1).AddComponent<MovePlayerWithPlatform>();
        Trigger("LastCheckpoint", null, 3, 1, 36, 2, 2, 2).AddComponent<SetCheckpoint>()
            .Set("checkpointMsg", "You made it! Fly with Space and Left Shift.").Set("lastCheckpoint", true);
    }

    static void Samples()
    {
        TextMeshProUGUI text = new GameObject("Selection", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = new GameObject("Dropdown", typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        TMP_Dropdown withPlaceholder = new GameObject("DropdownWithPlaceholder", typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        // This dropdown starts at -1, while the plain one keeps its default of 0.
        withPlaceholder.value = -1;
        DropdownSample sample = new GameObject("DropdownSample").AddComponent<DropdownSample>()
            .Set("text", text).Set("dropdownWithoutPlaceholder", plain).Set("dropdownWithPlaceholder", withPlaceholder);
        // No component here adds the listener, so the builder connects the Show button to the
        // sample itself.
        new GameObject("Show", typeof(Button)).GetComponent<Button>().onClick.AddListener(sample.OnButtonClick);
        // TMP_InputField.Type passes each typed character through this validator, so the field
        // keeps only what the validator inserts.
        new GameObject("Digits", typeof(TMP_InputField)).GetComponent<TMP_InputField>().inputValidator = new TMP_DigitValidator();
        new GameObject("Phone", typeof(TMP_InputField)).GetComponent<TMP_InputField>().inputValidator = new TMP_PhoneNumberValidator();
    }

    static GameObject Place(GameObject g, GameObject parent, float x, float y, float z, float sx = 1, float sy = 1, float sz = 1)
    {
        // The parent is set before the local position and scale, so both are taken relative to the
        // parent. With a null parent the object is a root and they are world values.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localScale = new Vector3(sx, sy, sz);
        return g;
    }

    /// <summary>A trigger box on the Ignore Raycast layer, which neither scans nor the ground check see.</summary>
    static GameObject Trigger(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz)
    {
        GameObject g = Place(new GameObject(name, typeof(BoxCollider)), parent, x, y, z, sx, sy, sz);
        // As a trigger, the box never stops a body in the physics step and gets only
        // OnTriggerEnter, Stay and Exit.
        g.GetComponent<Collider>().isTrigger = true;
        g.layer = 2;
        return g;
    }

    /// <summary>A Drawable block: a cube mesh of 24 vertices, a renderer with the given material, and its colours (none: white).</summary>
    static void Block(string name, Material material, float x, float y, float z, float sx, float sy, float sz, params Color[] colors)
    {
        GameObject block = Place(new GameObject(name, typeof(MeshCollider), typeof(MeshFilter), typeof(Renderer)), null, x, y, z, sx, sy, sz);
        block.tag = "Drawable";
        Quaternion[] faces = { Quaternion.identity, Quaternion.Euler(0, 180, 0), Quaternion.Euler(0, 90, 0), Quaternion.Euler(0, -90, 0), Quaternion.Euler(90, 0, 0), Quaternion.Euler(-90, 0, 0) };
        Vector3[] vertices = new Vector3[24];
        // Vertex i lies on face i / 4. Bit 0 of i picks x and bit 1 picks y on the face's z = 0.5
        // side. For example, i = 5 falls on face 1 with corner (0.5, -0.5, 0.5), and the 180° turn
        // maps it to (-0.5, -0.5, -0.5).
        for (int i = 0; i < 24; i++) { vertices[i] = faces[i / 4] * new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, 0.5f); }
        block.GetComponent<MeshFilter>().mesh = new Mesh { vertices = vertices };
        block.GetComponent<Renderer>().sharedMaterial = material;
        // A block with no colours gets no hasColor component at all.
        if (colors.Length > 0) { block.AddComponent<hasColor>().Set("color", new List<Color>(colors)); }
        block.AddComponent<SplitTexture>();
    }
}
