/*
 * Tests the main menu, where a fresh run begins, and the level selection opened from it. Most
 * tests type commands with Play.Run and compare printouts cut by Last; the first test instead
 * calls Program.Run twice on one prefs file, so the second run reads what the first saved. The
 * selection tests rely on saved settings such as unlockedLevels to pick which levels are open.
 */
using System.IO;
using Xunit;
using static Play;

public class MainMenuTests
{
    [Fact]
    public void StartSetsUpAdsRunsTimeAndAppliesTheSoundSettingSavedBeforeARestart()
    {
        // A fresh start prints the ad setup first, runs time and keeps the music paused.
        var fresh = Run("show");
        Assert.StartsWith("Ads: networks set up", fresh);
        Assert.Contains("timeScale 1, audio paused True", fresh);

        var prefs = Path.GetTempFileName();
        // The first run's sound click saves its setting to the file the second run then loads,
        // showing it survives a restart.
        Program.Run(new StringReader("click OnSoundClick"), new StringWriter(), prefs);
        var output = new StringWriter();
        Program.Run(new StringReader("show SoundImg"), output, prefs);
        File.Delete(prefs);
        Assert.Contains("audio paused False\nSoundImg [off]", output.ToString());
    }

    [Fact]
    public void PlayOpensTheLevelSelection() =>
        Assert.Contains("scene UILevelSelection", Run("click OnPlayClick\nshow"));

    [Fact]
    public void SoundClickFlipsMusicValueAndTheSoundOffIcon()
    {
        // Each sound click flips MusicValue between 0 and 1, unpausing the audio at 1 and showing
        // the sound-off icon at 0.
        var on = Run("click OnSoundClick\nshow SoundImg");
        Assert.Contains("audio paused False\nSoundImg [off]", Last(on));
        Assert.Contains("MusicValue=1", Last(on));
        var off = Run("click OnSoundClick\nclick OnSoundClick\nshow SoundImg");
        Assert.Contains("audio paused True\nSoundImg [on]", Last(off));
        Assert.Contains("MusicValue=0", Last(off));
        // A value other than 0 or 1 is left as it is, and pauses the audio.
        Assert.Contains("audio paused True", Run("click OnSoundClick\nshow", "MusicValue=7"));
        // The same unknown value is saved back unchanged.
        Assert.Contains("MusicValue=7", Run("click OnSoundClick\nshow", "MusicValue=7"));
    }

    /// <summary>
    /// The Escape key and the Exit button take the same path.
    /// </summary>
    [Theory]
    [InlineData("key Escape")]
    [InlineData("click OnExitClick")]
    public void ExitShowsAnAdAndTheExitPanelThenNoGoesBackAndYesQuits(string exit)
    {
        var asked = Run(exit + "\nshow");
        Assert.Contains("Ads: Chartboost shown", asked);
        Assert.Contains("GamePanel [off]", Last(asked));
        Assert.Contains("ExitPanel [on]", Last(asked));
        var back = Run(exit + "\nclick OnNoClick\nshow");
        Assert.Contains("GamePanel [on]", Last(back));
        Assert.Contains("ExitPanel [off]", Last(back));
        var quit = Run(exit + "\nclick OnYesClick\nshow");
        // The trailing show prints nothing, so quitting ends the run.
        Assert.EndsWith("Application quit\n", quit);
    }

    [Fact]
    public void MoreGamesAndRemoveAdsOpenThePublishersStoreSearch()
    {
        const string search = "OpenURL market://search?q=pub:Sample Games Studio";
        Assert.Contains(search, Run("click OnMoreGamesClick"));
        // Remove Ads opens the same search as More Games.
        Assert.Contains(search, Run("click OnRemoveAdsClick"));
    }

    [Fact]
    public void TheBlackCarInTheZoneStartsTheChaseAfterThreeSeconds()
    {
        // The black car entering the zone shows the parking text at once.
        var entered = Run("enter Zone CarBlack\nshow ParkingText");
        Assert.Contains("ParkingText [on]", Last(entered));
        var chase = Run("enter Zone CarBlack\nwait 3\nshow");
        // Three seconds later the wall is gone, the sirens are on and the text is hidden.
        Assert.Contains("Wall [off]", chase);
        Assert.DoesNotContain("disabled", Last(chase)); // the car's AI and the siren's sound are on
        Assert.Contains("SirenRed [on]", Last(chase));
        Assert.Contains("SirenBlue [on]", Last(chase));
        Assert.Contains("ParkingText [off]", Last(chase));
        // Another object in the zone starts nothing.
        Assert.Contains("ParkingText [off]", Last(Run("enter Zone Wall\nshow ParkingText")));
    }
}

public class LevelSelectionTests
{
    [Fact]
    public void AFirstRunSavesOneUnlockedLevelAndKeepsEveryLockThenShowsAnAd()
    {
        // No saved settings, so the first visit saves one unlocked level; Split yields one piece
        // more than there are matches, so minus one counts the locks shown.
        var output = Run("click OnPlayClick\nshow LevelsSelection");
        Assert.Contains("unlockedLevels=1", Last(output));
        Assert.Equal(4, Last(output).Split("Lock [on]").Length - 1);
        Assert.Contains("Ads: AdMob interstitial shown", output);
    }

    [Fact]
    public void TheLocksOfUnlockedLevelsAreHidden()
    {
        var output = Last(Run("click OnPlayClick\nshow LevelsSelection", "unlockedLevels=3"));
        // With 3 levels unlocked two locks are hidden, while level 4 keeps its lock.
        Assert.Equal(2, output.Split("Lock [off]").Length - 1);
        Assert.Contains("Level4Button [on] (0.00, 0.00, 0.00)\n    Selected [off] (0.00, 0.00, 0.00)\n    Lock [on]", output);
    }

    [Fact]
    public void ALevelClickMovesTheHighlightAndSavesOnlyAnUnlockedLevel()
    {
        // Clicking an open level highlights it and saves its number.
        var first = Last(Run("click OnPlayClick\nclick OnLevelClick 1\nshow Level1Button"));
        Assert.Contains("Selected [on]", first);
        Assert.Contains("levelNumber=1", first);
        var locked = Run("click OnPlayClick\nclick OnLevelClick 1\nclick OnLevelClick 2\nshow LevelsSelection");
        // Level 2 is still locked: the highlight moves to it, but levelNumber stays 1; the
        // trailing space keeps a longer number from matching.
        Assert.Contains("Level1Button [on] (0.00, 0.00, 0.00)\n    Selected [off]", Last(locked));
        Assert.Contains("Level2Button [on] (0.00, 0.00, 0.00)\n    Selected [on]", Last(locked));
        Assert.Contains("levelNumber=1 ", Last(locked));
    }

    [Fact]
    public void NextLoadsTheChosenLevelWithTheFlagsCleared()
    {
        // A level left from its completed screen through the menu keeps its flag until the next level starts.
        var completed = Level1 + Park + "wait 7\ncollide CriminalCar Player\nwait 2.1\nclick OnMenuClick\nshow";
        // Leaving the completed screen through the menu keeps the flag that Next from the
        // selection later clears.
        Assert.Contains("islevelCompleted", Last(Run(completed)));
        var next = Run(completed + "\nclick OnPlayClick\nclick OnLevelClick 2\nclick OnNextClick\nshow");
        Assert.Contains("scene Level2", Last(next));
        Assert.DoesNotContain("islevelCompleted", Last(next));
    }

    [Fact]
    public void NextWithNoLevelChosenDoesNothing() =>
        Assert.Contains("scene UILevelSelection", Last(Run("click OnPlayClick\nclick OnNextClick\nshow LoadingScreen")));

    [Fact]
    public void BackOpensTheMainMenu() =>
        Assert.Contains("scene UIMainMenu", Last(Run("click OnPlayClick\nclick OnBackClick\nshow")));

    [Fact]
    public void IconsOneToFiveOpenTheirStorePagesAndOtherNumbersNothing()
    {
        // Icons 1 to 5 each open one store details page, giving five opens in all.
        var output = Run("click OnPlayClick\nclick OnImageClicked 1\nclick OnImageClicked 2\nclick OnImageClicked 3\nclick OnImageClicked 4\nclick OnImageClicked 5");
        Assert.Equal(5, output.Split("OpenURL market://details?id=").Length - 1);
        Assert.DoesNotContain("OpenURL", Run("click OnPlayClick\nclick OnImageClicked 0\nclick OnImageClicked 6"));
    }
}
