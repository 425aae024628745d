using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Four slips that gave wrong results, each through the game's scene.</summary>
public class SlipTests
{
    [Fact]
    public void AnUnpaintableHitDropsOnlyItself()
    {
        Game.Open("GameScene");
        Object.Destroy(GameObject.Find("BlockLeft").GetComponent<Renderer>());
        Game.Run("wait 0.1");
        int rightHits = 0;

        Game.Watch<DrawEvent>(e => rightHits += e.hits.Count(h => h.collider.gameObject.name == "BlockRight"), "hold Mouse0 0.5");

        Assert.True(rightHits > 0);
        Assert.Equal(2 * rightHits, Game.Find<ParticleSystem>("Manager").emitted);
    }

    [Fact]
    public void ScansReachNoFurtherThanTheirDistance()
    {
        Game.Open("GameScene");

        Game.Run("look 45 0", "hold Mouse0 0.5");

        Assert.Equal(0, Program.Painted(Game.Find<Renderer>("BlockFar")));
    }

    [Fact]
    public void APlayerBackAtTheSpawnCanStillTurn()
    {
        Game.Open("GameScene");

        Game.Run("hold D 1.4", "wait 2", "look 22.5 0");

        Transform player = GameObject.Find("Player").transform;
        Assert.Equal(new Vector3(0, 1, 0), player.position);
        Assert.Equal(new Vector3(1, 0, 0), player.forward);
    }

    [Fact]
    public void TheSliderShowsTheSensitivityInForceInANewGame()
    {
        Game.Open("GameScene");

        Game.Run("press Escape", "slide Sensitivity 7", "click MainMenu", "click Play", "press Escape");

        Assert.Equal(7f, Game.Find<Slider>("Sensitivity").value);
    }
}
