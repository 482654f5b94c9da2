using Xunit;

public class StringsTests
{
    [Fact]
    public void HiddenStringIsBlankWhileTheTableIsAbsent()
    {
        Assert.Equal(string.Empty, ResourceStrings.GetString(2000417886));
        // A second lookup takes the path after the first one, where the reader used to be left open.
        Assert.Equal(string.Empty, ResourceStrings.grv(2000304709));
        Assert.Equal(string.Empty, Strings.atg(607480650));
    }
}
