/*
 * Checks toast queueing: the tutorial toast holds through later toasts until Mouse0 is pressed,
 * then the collectible toast shows and clears after three seconds.
 */
using TMPro;
using Xunit;

public class ToastTests
{
    [Fact]
    public void ToastsShowInTurnAndAKeyToastStaysUntilItsKey()
    {
        Game.Open("GameScene");
        TextMeshProUGUI toast = Game.Find<TextMeshProUGUI>("Toast");

        Game.Run("hold D 0.6", "hold W 1.6", "wait 3");
        Assert.Equal("Hold the left mouse button to scan", toast.text);

        Game.Run("press Mouse0");
        Assert.Equal("Scanner strength increased from 4 to 6!", toast.text);

        Game.Run("wait 3");
        Assert.Equal("", toast.text);
    }
}
