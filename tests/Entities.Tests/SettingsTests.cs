/*
 * Checks that GetDbFolder returns "Data" from the shipped settings.
 */
using Entities.Configuration;

public class SettingsTests
{
    [Fact]
    public void GetDbFolderReadsTheShippedSettings()
    {
        Assert.Equal("Data", SettingsHelper.GetDbFolder());
    }
}
