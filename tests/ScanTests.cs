/*
 * Plays GameScene with scripted input to check the scanner: holding Mouse0 paints the hit cell of
 * a block's texture with particles and sound, the scroll wheel sets the cursor scale within
 * limits, collectibles raise the ray count and dot size, and hints show only when due.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScanTests
{
    /// <summary>
    /// Reads back every pixel so a test can count painted ones by an alpha above zero.
    /// </summary>
    static Color[] Pixels(string block) => ((Texture2D)Game.Find<Renderer>(block).sharedMaterial.mainTexture).GetPixels();

    [Fact]
    public void HoldingTheButtonPaintsTheCellOfTheFaceHitWithParticlesAndTheScanSound()
    {
        Game.Open("GameScene");
        Assert.Equal((FilterMode.Point, 0.333f), (Game.Find<Renderer>("BlockRight").sharedMaterial.mainTexture.filterMode, Game.Find<MeshFilter>("BlockRight").mesh.uv[3].x));
        // Each block owns its own texture, so paint on one cannot show on the other.
        Assert.NotSame(Game.Find<Renderer>("BlockLeft").sharedMaterial.mainTexture, Game.Find<Renderer>("BlockRight").sharedMaterial.mainTexture);
        Input.Set(new[] { KeyCode.Mouse0 });
        Engine.Step(Program.Frame);
        // The sound starts on the first held frame, and it has stopped once the hold ends.
        Assert.True(Game.Find<AudioSource>("ScanSound").isPlaying);

        Game.Run("hold Mouse0 0.5");

        Color[] pixels = Pixels("BlockRight");
        int[] painted = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].a > 0).ToArray();
        Assert.NotEmpty(painted);
        // Read in rows of 150, every painted pixel lies in column 100 or higher and row 50 or
        // lower, and is pure green.
        Assert.All(painted, i => Assert.True(i % 150 >= 100 && i / 150 <= 50 && pixels[i].Equals(new Color(0, 1, 0))));
        ParticleSystem particles = Game.Find<ParticleSystem>("Manager");
        // Particles take one of the three scan colours: green, red or blue.
        Assert.True(particles.emitted > 0 && (particles.startColor.Equals(new Color(0, 1, 0)) || particles.startColor.Equals(Color.red) || particles.startColor.Equals(new Color(0, 0, 1))));
        Assert.False(Game.Find<AudioSource>("ScanSound").isPlaying);
    }

    [Fact]
    public void ABlockWithoutColoursIsPaintedWhiteWithAWarning()
    {
        Game.Open("GameScene");
        Assert.Contains("Warning: Hit a drawable block without a color! Defaulting to #FFFFFF.", Game.Said("look -22.5 0", "hold Mouse0 0.2"));
        Assert.All(Pixels("BlockPlain").Where(p => p.a > 0), p => Assert.Equal(new Color(1, 1, 1), p));
    }

    [Fact]
    public void TheScrollWheelScalesTheCursorAndItsHintShowsAfterFifteenSeconds()
    {
        Game.Open("GameScene");
        Game.Run("wait 15.1", "press W");
        Assert.Equal("Use Scroll Wheel to change scan density", Game.Toast);

        Game.Run("scroll 1");
        Assert.Equal("1.1", Game.Near(GameObject.Find("Cursor").transform.localScale.x));
    }

    [Fact]
    public void NoHintShowsOnceThePlayerMovedAndScrolled()
    {
        Game.Open("GameScene");
        Game.Run("press D", "scroll 1", "wait 15.1");
        // Having moved and scrolled before fifteen seconds pass, no hint toast appears.
        Assert.Equal("", Game.Toast);
    }

    [Fact]
    public void TheDensityStopsAtItsLimits()
    {
        Game.Open("GameScene");
        Game.Run("scroll 1", "scroll 1", "scroll 1", "scroll 1", "scroll 1");
        // Extra steps past a limit leave the scale at 0.65 going up and at 2.00 going down.
        Assert.Equal("0.65", (GameObject.Find("Cursor").transform.localScale.x).ToString("0.00"));
        Game.Run(Enumerable.Repeat("scroll -1", 10).ToArray());
        Assert.Equal("2.00", (GameObject.Find("Cursor").transform.localScale.x).ToString("0.00"));
    }

    [Fact]
    public void TheRayCountCollectibleAddsRaysWithItsToastAndSound()
    {
        Game.Open("GameScene");
        Game.Put(3, 5.5f);
        Assert.Contains("Sound: collectible at (3.00, 1.00, 7.00), volume 1.0", Game.Said("hold W 0.4"));
        // Picking it up removes the collectible, so Find returns null.
        Assert.Equal(("Scanner strength increased from 4 to 6!", null), (Game.Toast, GameObject.Find("RayCountCollectible")));

        int hits = 0;
        Game.Put(0, 0);
        Game.Watch<DrawEvent>(e => hits += e.hits.Count, "press Mouse0");
        // A single press yields 6 hits in total, the raised ray count.
        Assert.Equal(6, hits);
    }

    [Fact]
    public void TheDotSizeCollectibleGrowsTheDotWithItsToastAndSound()
    {
        Game.Open("GameScene");
        Game.Put(3, 8.5f);
        Assert.Contains("Sound: collectible at (3.00, 1.00, 10.00), volume 1.0", Game.Said("hold W 0.4"));
        Assert.Equal(("Scanner size increased from 10 to 15!", null), (Game.Toast, GameObject.Find("DotSizeCollectible")));

        // The second hit of a frame finds the first dot alone painted: 15 over the block's scale (2, 3).
        int firstDot = -1, hits = 0;
        Game.Put(0, 0);
        // Only the second SpawnParticles event records the painted-pixel count across both blocks;
        // every other event keeps the previous value.
        Game.Watch<SpawnParticles>(e => firstDot = ++hits == 2 ? Pixels("BlockLeft").Concat(Pixels("BlockRight")).Count(p => p.a > 0) : firstDot, "press Mouse0");
        // 15 / 2 truncates to 7 and 15 / 3 to 5, giving a 7 by 5 dot.
        Assert.Equal(7 * 5, firstDot);
    }

    [Fact]
    public void TheTutorialMessageShowsOnceALevelUntilItsKey()
    {
        Game.Open("GameScene");
        Game.Run("hold D 0.6");
        Assert.Equal("Hold the left mouse button to scan", Game.Toast);
        Game.Run("wait 5", "press Mouse0");
        Assert.Equal("", Game.Toast);
        Game.Run("hold A 0.6", "hold D 0.6");
        // Entering the trigger again shows nothing, because the message shows once per level.
        Assert.Equal("", Game.Toast);
    }

    [Fact]
    public void AnUnpaintableHitDropsOnlyItself()
    {
        Game.Open("GameScene");
        Object.Destroy(Game.Find<Renderer>("BlockLeft"));
        Game.Run("wait 0.1");
        int rightHits = 0;

        Game.Watch<DrawEvent>(e => rightHits += e.hits.Count(h => h.collider.gameObject.name == "BlockRight"), "hold Mouse0 0.5");

        Assert.True(rightHits > 0);
        // With BlockLeft's renderer gone its hits are dropped, but each BlockRight hit still emits
        // two particles.
        Assert.Equal(2 * rightHits, Game.Find<ParticleSystem>("Manager").emitted);
    }

    [Fact]
    public void ScansReachNoFurtherThanTheirDistance()
    {
        Game.Open("GameScene");

        Game.Run("look 45 0", "hold Mouse0 0.5");

        // Looking toward BlockFar paints none of its pixels, since it lies beyond the scan
        // distance.
        Assert.Equal(0, Program.Painted(Game.Find<Renderer>("BlockFar")));
    }
}
