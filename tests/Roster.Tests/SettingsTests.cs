using System.Drawing;
using SOLMERENRoster.Properties;
using Xunit;

[Collection("Shared statics")]
public class SettingsTests
{
    [Fact]
    public void SavedSettingReadsBackAndUntouchedOnesKeepTheirDefaults()
    {
        var settings = Settings.Default;
        try
        {
            settings.CurrencySymbol = "EUR";
            settings.MessageIDs.Add("42");
            settings.Save();
            settings.Reload();

            Assert.Equal("EUR", settings.CurrencySymbol);
            Assert.True(settings.MessageIDs.Contains("42"));
            Assert.Equal(Color.SteelBlue.ToArgb(), settings.AppBackColour1.ToArgb());
            Assert.Equal(string.Empty, settings.HourMinutesSeparator);
        }
        finally
        {
            settings.Reset();
        }
    }
}
