/*
 * Drives the Samples scene through typed input and dropdown choices, checking that the digits
 * field drops letters, the phone field formats ten digits, and Show reports an error before any
 * selection.
 */
using Xunit;

public class SampleTests
{
    [Fact]
    public void TheValidatorsFormatWhatIsTypedAndTheDropdownSampleShowsTheChoices()
    {
        Game.Open("Samples");
        Game.Run("type Digits 12a3", "type Phone 555a1234567", "click Show");
        TMPro.TextMeshProUGUI shown = Game.Find<TMPro.TextMeshProUGUI>("Selection");
        Assert.Equal(("123", "(555) 123-4567", "Error: Please make a selection"),
            (Game.Find<TMPro.TMP_InputField>("Digits").text, Game.Find<TMPro.TMP_InputField>("Phone").text, shown.text));

        Game.Run("select DropdownWithPlaceholder 1", "select Dropdown 2", "click Show");
        Assert.Equal("Selected values:\n2 - 1", shown.text);
    }
}
