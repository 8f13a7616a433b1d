using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguageTests {
    [Fact]
    public void GetStringFollowsTheSystemLanguage() {
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        Assert.Equal("Да", LanguageController.GetString("yes"));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Assert.Equal("Yes", LanguageController.GetString("yes"));
        Assert.Equal("no_such_code", LanguageController.GetString("no_such_code"));
    }
}
