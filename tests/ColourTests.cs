/*
 * Checks ColourCalc.MixColours against a table of light colour pairs. Each pair is mixed in both
 * orders, and the name that GetColourAsString gives for the result is compared with the expected
 * name.
 */
using Xunit;

public class ColourTests
{
    [Fact]
    public void MixesFollowTheColourRulesInEitherOrder()
    {
        // Each row holds two inputs and the expected mix; rows such as cyan with cyan, and gray
        // with red, also cover equal inputs and a gray input.
        string[,] mixes = {
            { "red", "green", "yellow" }, { "red", "blue", "magenta" }, { "green", "blue", "cyan" },
            { "red", "cyan", "white" }, { "green", "magenta", "white" }, { "blue", "yellow", "white" },
            { "red", "yellow", "orange" }, { "red", "magenta", "crimson" }, { "blue", "magenta", "violet" },
            { "blue", "cyan", "cobalt" }, { "green", "cyan", "turquoise" }, { "green", "yellow", "lime" },
            { "cyan", "cyan", "cyan" }, { "red", "orange", "gray" }, { "cyan", "yellow", "gray" }, { "gray", "red", "gray" },
        };
        for (int i = 0; i < mixes.GetLength(0); i++)
        {
            Assert.Equal(mixes[i, 2], ColourCalc.MixColours(new LightColour(mixes[i, 0]), new LightColour(mixes[i, 1])).GetColourAsString());
            Assert.Equal(mixes[i, 2], ColourCalc.MixColours(new LightColour(mixes[i, 1]), new LightColour(mixes[i, 0])).GetColourAsString());
        }
    }
}
