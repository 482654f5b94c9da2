using System.Resources;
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

    [Fact]
    public void FormResourcesAreEmptyButPresent()
    {
        var manager = new ResourceManager("AboutForm", typeof(Strings).Assembly);
        Assert.Null(manager.GetString("$this.Text"));
        Assert.Contains("WelvaLin.SOLMERENRoster.ExportDialog.resources", typeof(Strings).Assembly.GetManifestResourceNames());
    }

    [Fact]
    public void ImagesAreBlankPlaceholders()
    {
        using (var bitmap = ImageResources.ResourceBitmap01())
        {
            Assert.Equal(16, bitmap.Width);
        }
        Assert.NotNull(ImageResources.ResourceIcon01());
    }
}
