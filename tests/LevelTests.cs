/*
 * Plays level 1 of the game through typed commands and checks what it prints and how its objects
 * end up. Each test builds a script from the shared Level1 and Park prefixes and runs it with
 * Play.Run on a fresh start, often with saved settings. Last then cuts the printout from the last
 * echoed command, or the last one starting with given text, to the end. Find and Position read
 * Engine.Objects as the latest Run left it, so each such check must come after the Run whose scene
 * it inspects and before the next Run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Parks in all four markers, waits the seven seconds by which the chase has begun, then makes
    /// the criminal car hit the player; several tests start from this caught state.
    /// </summary>
    const string Caught = Level1 + Park + "wait 7\ncollide CriminalCar Player\n";

    /// <summary>
    /// World position of the first object with that name, composed through its parents, in the
    /// scene the latest Run left.
    /// </summary>
    static Vector3 Position(string name) => Find(name).transform.position;

    [Fact]
    public void ALevelStartsWithTheSavedScoreAndTimeRunning()
    {
        // The saved GameScore seeds the score text; show prints an object as its name, active
        // flag, position and, in quotes, its text.
        var output = Last(Run(Level1 + "show ScoreText", "GameScore=2500"));
        Assert.Contains("timeScale 1", output);
        Assert.Contains("ScoreText [on] (0.00, 0.00, 0.00) \"2500\"", output);
    }

    [Fact]
    public void ParkingInAllFourMarkersFreezesTheCarThenStartsTheChase()
    {
        // Right after the fourth marker the criminal car appears, the player's body is frozen as
        // kinematic and the camera swings to 52.29 degrees.
        var parked = Last(Run(Level1 + Park + "show"));
        Assert.Contains("CriminalCar [on]", parked);
        Assert.True(Find("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(52.29f, Find("Main Camera").GetComponent<SmoothFollow>().angle);

        // Seven seconds on, the parking bay is gone, the timer runs, the camera angle is back to 0
        // and the arrow points at the criminal car.
        var chase = Last(Run(Level1 + Park + "wait 7\nshow"));
        Assert.Contains("ParkingText [on]", chase);
        Assert.Contains("ParkingBay [off]", chase);
        Assert.Contains("TimerText [on]", chase);
        Assert.Contains("TimeController [on]", chase);
        Assert.False(Find("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Find("Main Camera").GetComponent<SmoothFollow>().angle);
        Assert.Same(Find("CriminalCar").transform, Find("Arrow").GetComponent<ArrowScript>().target);

        // The parking text shown at the chase start is hidden again by 10.1 seconds.
        Assert.Contains("ParkingText [off]", Last(Run(Level1 + Park + "wait 10.1\nshow ParkingText")));
    }

    [Fact]
    public void AMarkerLeftBeforeTheFourthIsInStopsTheParking()
    {
        // Front is left before Left is entered, so only three markers are held at once and the
        // criminal car never appears.
        var output = Run(Level1 + "enter Player Front\nenter Player Back\nenter Player Right\nexit Player Front\nenter Player Left\nwait 8\nshow CriminalCar");
        Assert.Contains("CriminalCar [off]", Last(output));
    }

    [Fact]
    public void CatchingTheCriminalCompletesTheLevelAndNeverLowersTheUnlockedLevels()
    {
        // The catch prints its message at once and freezes both cars.
        Assert.Contains("Level Completed", Run(Caught));
        Assert.True(Find("Player").GetComponent<Rigidbody>().isKinematic && Find("CriminalCar").GetComponent<Rigidbody>().isKinematic);

        // Worked example: a saved score of 2500 plus the 1000 for the catch shows 3500, and
        // finishing level 1 saves levelNumber 2 and raises unlockedLevels from its default to 2.
        var done = Run(Caught + "wait 2.1\nshow LevelCompleted", "GameScore=2500");
        // The ad is printed during the last wait, before the completed panel is shown.
        Assert.Contains("Ads: AdMob interstitial shown", Last(done, "wait"));
        Assert.Contains("timeScale 0", Last(done));
        Assert.Contains("LevelCompleted [on] (0.00, 0.00, 0.00)\n  CompletedScoreText [on] (0.00, 0.00, 0.00) \"3500\"", Last(done));
        Assert.Contains("GameScore=3500 levelNumber=2 unlockedLevels=2", Last(done));

        // With 3 levels already unlocked, the level number still moves on to 2 but the unlocked
        // count stays at 3.
        Assert.Contains("levelNumber=2 unlockedLevels=3", Last(Run(Caught + "wait 2.1\nshow", "unlockedLevels=3")));
    }

    [Fact]
    public void AHitByACarNotTaggedPlayerDoesNothing()
    {
        // Audi is a traffic car, not the player, so its hit neither prints the message nor opens
        // the completed panel.
        var output = Run(Level1 + Park + "wait 7\ncollide CriminalCar Audi\nwait 2.1\nshow LevelCompleted");
        Assert.DoesNotContain("Level Completed", output);
        Assert.Contains("LevelCompleted [off]", Last(output));
    }

    [Fact]
    public void TheCountdownBorrowsAMinuteAtZeroSecondsAndFailsTheLevelAtZero()
    {
        // The timer starts at the chase, seven seconds in; at 7.02 it reads 1 : 59, about a minute
        // later the seconds have wrapped from 0 to 59 and a minute is taken off, and a further 60
        // seconds runs it out.
        var output = Run(Level1 + Park + "wait 7.02\nshow TimerText\nwait 59.5\nshow TimerText\nwait 60\nshow", "GameScore=2500");
        Assert.Contains("\"Time Remaining 1 : 59\"", output);
        Assert.Contains("\"Time Remaining 0 : 59\"", Last(output, "show TimerText"));
        // The failure ad is printed during the final wait, and the failed panel shows the score
        // unchanged at 2500.
        Assert.Contains("Ads: Chartboost shown", Last(output, "wait 60"));
        var failed = Last(output);
        Assert.Contains("timeScale 0", failed);
        Assert.Contains("TimerText [off] (0.00, 0.00, 0.00) \"Time Remaining 0 : 0\"", failed);
        Assert.Contains("LevelFailed [on] (0.00, 0.00, 0.00)\n  FailedScoreText [on] (0.00, 0.00, 0.00) \"2500\"", failed);
    }

    [Fact]
    public void PauseShowsAnAdAndTheScoreAndStopsTimeUntilResume()
    {
        // Pausing prints its ad at the click, stops time and swaps the gameplay panel for the
        // paused one showing the saved score.
        var paused = Run(Level1 + "click OnPauseClick\nshow", "GameScore=2500");
        Assert.Contains("Ads: Chartboost shown", Last(paused, "click OnPauseClick"));
        Assert.Contains("timeScale 0", Last(paused));
        Assert.Contains("GamePaused [on] (0.00, 0.00, 0.00)\n  PausedScoreText [on] (0.00, 0.00, 0.00) \"2500\"", Last(paused));
        Assert.Contains("GamePlay [off]", Last(paused));
        var resumed = Last(Run(Level1 + "click OnPauseClick\nclick OnResumeClick\nshow"));
        Assert.Contains("timeScale 1", resumed);
        Assert.Contains("GamePaused [off]", resumed);
        Assert.Contains("GamePlay [on]", resumed);
    }

    [Fact]
    public void MenuShowsAnAdAndOpensTheMainMenu()
    {
        var output = Run(Level1 + "click OnMenuClick\nshow");
        Assert.Contains("Ads: AdMob interstitial shown", Last(output, "click OnMenuClick"));
        Assert.Contains("scene UIMainMenu", Last(output));
    }

    [Fact]
    public void RestartReloadsTheLevelWithTheFlagsClearedAndRespawnKeepsThem()
    {
        // show lists the flags that are set, so a missing isGamePaused means the restart cleared
        // it; the reloaded scene hides the criminal car again.
        var restarted = Last(Run(Level1 + Park + "click OnPauseClick\nclick OnRestartClick\nshow"));
        Assert.Contains("scene Level1, timeScale 1", restarted);
        Assert.Contains("CriminalCar [off]", restarted);
        Assert.DoesNotContain("isGamePaused", restarted);
        // Respawn also resets the scene but leaves the paused panel on.
        var respawned = Last(Run(Level1 + Park + "click OnPauseClick\nclick OnRespawnClick\nshow"));
        Assert.Contains("CriminalCar [off]", respawned);
        Assert.Contains("GamePaused [on]", respawned);
        // A level completed, restarted and completed again unlocks only the next level.
        var replayed = Last(Run(Caught + "wait 2.1\nclick OnRestartClick\n" + Park + "wait 7\ncollide CriminalCar Player\nwait 2.1\nshow"));
        // The second completion saves levelNumber 2 again and does not lift unlockedLevels to 3.
        Assert.Contains("levelNumber=2 unlockedLevels=2", replayed);
    }

    [Fact]
    public void NextLoadsTheSavedLevelAndAFiveLoadsLevelThree()
    {
        // Next loads the saved level number and clears the completed flag.
        var next = Last(Run(Caught + "wait 2.1\nclick OnNextClick\nshow"));
        Assert.Contains("scene Level2, timeScale 1", next);
        Assert.DoesNotContain("islevelCompleted", next);
        // From the main menu, level 4 is chosen from four unlocked levels and completed; by the
        // rule above this saves levelNumber 5, and Next then loads the scene Level3.
        var afterFour = "click OnPlayClick\nclick OnLevelClick 4\nclick OnNextClick\n" + Park + "wait 7\ncollide CriminalCar Player\nwait 2.1\nclick OnNextClick\nshow";
        Assert.Contains("scene Level3", Last(Run(afterFour, "unlockedLevels=4")));
    }

    [Fact]
    public void TheButtonsDriveTurnReverseAndBrakeTheCar()
    {
        // Switches to button control and holds the race button; each Run below starts the car
        // again from the origin.
        const string buttons = Level1 + "click OnButtonControlClick\nclick OnRaceClickDown\n";
        Run(buttons + "click OnRightClickDown\nwait 1");
        Assert.True(Position("Player").z > 5 && Position("Player").x > 1);
        Run(buttons + "click OnLeftClickDown\nwait 1");
        Assert.True(Position("Player").x < -1);
        // The race button is let go at once, so the car only creeps, and left is pressed and
        // released with no wait between, so it never turns.
        Run(buttons + "click OnRaceClickUp\nwait 1\nclick OnLeftClickDown\nclick OnLeftClickUp\nwait 1");
        Assert.Equal(0, Position("Player").x);
        Assert.InRange(Position("Player").z, 0.1f, 0.5f);

        // Holding reverse drives the car backward and lights both back lamps; releasing it turns
        // them off.
        var reversing = Run(buttons + "click OnRaceClickUp\nclick OnReverseClickDown\nwait 1\nshow Player");
        Assert.True(Position("Player").z < -5);
        Assert.Contains("BLL [on]", Last(reversing));
        Assert.Contains("BLR [on]", Last(reversing));
        var released = Last(Run(buttons + "click OnReverseClickDown\nclick OnReverseClickUp\nshow Player"));
        Assert.Contains("BLL [off]", released);
        Assert.Contains("BLR [off]", released);

        // Holding the brakes with the race button down keeps the car to the same short creep as
        // releasing it; releasing the brakes lets it run.
        Run(buttons + "click OnBrakesDown\nwait 1");
        Assert.InRange(Position("Player").z, 0.1f, 0.5f);
        Run(buttons + "click OnBrakesDown\nclick OnBrakesUp\nwait 1");
        Assert.True(Position("Player").z > 5);
    }

    [Fact]
    public void TheSteeringAxesAndTheTiltDriveTheCarInTheirModes()
    {
        // The default mode steers with the Vertical and Horizontal axes.
        Run(Level1 + "axis Vertical 1\naxis Horizontal 1\nwait 1");
        Assert.True(Position("Player").z > 5 && Position("Player").x > 1);
        // In tilt mode a tilt of -1 steers left although the Horizontal axis says right, so the
        // axis is ignored there.
        Run(Level1 + "click OnAccelerometerControlClick\ntilt -1\nclick OnRaceClickDown\naxis Horizontal 1\nwait 1");
        Assert.True(Position("Player").z > 5 && Position("Player").x < -1);
        // In button mode the Vertical axis alone moves nothing.
        Run(Level1 + "click OnButtonControlClick\naxis Vertical 1\nwait 1");
        Assert.Equal(0, Position("Player").z);
    }

    [Fact]
    public void TheCameraFollowsTheCarAndCyclesFourViews()
    {
        Run(Level1 + "axis Vertical 1\nwait 2");
        // The camera stays 10 units behind the car along z, checked to one decimal place.
        Assert.Equal(Position("Player").z - 10, Position("Main Camera").z, 1);
        // Camera angles after one to five clicks; the fourth view is the straight 0 and the fifth
        // wraps back to the first.
        float[] angles = { -58.78f, 100.04f, -157.58f, 0, -58.78f };
        for (int clicks = 1; clicks <= angles.Length; clicks++)
        {
            Run(Level1 + string.Concat(Enumerable.Repeat("click OnCameraClick\n", clicks)));
            Assert.Equal(angles[clicks - 1], Find("Main Camera").GetComponent<SmoothFollow>().angle);
        }
    }

    [Fact]
    public void SoundFlipsMusicValueAndItsIconAndMusicOnFlipsItsFlag()
    {
        // The level's sound button unpauses the audio, hides the sound-off icon and saves
        // MusicValue 1.
        var sound = Last(Run(Level1 + "click OnSoundClick\nshow SoundImg"));
        Assert.Contains("audio paused False\nSoundImg [off]", sound);
        Assert.Contains("MusicValue=1", sound);
        // One MusicOn click clears the flag and a second sets it again.
        Assert.DoesNotContain("isMusicOn", Last(Run(Level1 + "click OnMusicOnClick\nshow")));
        Assert.Contains("isMusicOn", Last(Run(Level1 + "click OnMusicOnClick\nclick OnMusicOnClick\nshow")));
    }

    [Fact]
    public void TheSirenSwitchesItsLightsAndSoundTogetherAndTheLightsBlink()
    {
        // The siren button turns both siren lights on together with its sound; show names disabled
        // components, so none here means the sound is on.
        var on = Last(Run(Level1 + "click OnSirenClick\nshow Player"));
        Assert.Contains("SirenRed [on]", on);
        Assert.Contains("SirenBlue [on]", on);
        Assert.DoesNotContain("disabled", on);
        var off = Last(Run(Level1 + "click OnSirenClick\nclick OnSirenClick\nshow Player"));
        Assert.Contains("SirenRed [off]", off);
        Assert.Contains("SirenBlue [off]", off);
        Assert.Contains("Siren [on] (0.00, 0.00, 0.00) disabled: AudioSource", off);

        // Each piece after "> show" is one printout, true when both lights are disabled; the
        // pattern demands the pair flip every 0.1 seconds, e.g. true, false, true, whichever state
        // comes first.
        var blinks = Run(Level1 + "show\nwait 0.1\nshow\nwait 0.1\nshow").Split("> show").Skip(1)
            .Select(shown => shown.Contains("Light1 [on] (0.00, 0.00, 0.00) disabled: Light") && shown.Contains("Light2 [on] (0.00, 0.00, 0.00) disabled: Light"))
            .ToArray();
        Assert.Equal(new[] { blinks[0], !blinks[0], blinks[0] }, blinks);
    }

    [Fact]
    public void AWaypointSendsEachTrafficCarTowardAnotherWaypoint()
    {
        // The AI's target is private, so it is read by reflection.
        var target = typeof(CarAIControl).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (var car in new[] { "Audi", "Audi2", "CarBlack", "SkyCar", "SkyCar2" })
        {
            Run(Level1 + "enter Waypoint1 " + car);
            // Any of the three other waypoints passes, since only that the target moved off
            // Waypoint1 is checked.
            Assert.Contains(((Transform)target.GetValue(Find(car).GetComponent<CarAIControl>())).name, new[] { "Waypoint2", "Waypoint3", "Waypoint4" });
        }
    }

    [Fact]
    public void TheArrowPointsAtItsTargetAndMovesItsChildAndTheWheelTurns()
    {
        Run(Level1 + "wait 1");
        // After one second the arrow faces the parking bay to within 0.01 of the unit direction.
        Assert.True((Find("Arrow").transform.forward - (Position("ParkingBay") - Position("Arrow")).normalized).magnitude < 0.01f);
        // After one second the wheel has turned a little over 10 degrees about its local x axis.
        Assert.InRange(Find("Wheel").transform.localRotation.eulerAngles.x, 10, 10.5f);
        var height = Find("ArrowHead").transform.localPosition.y;
        Assert.InRange(height, 0, 0.5f);
        Run(Level1 + "wait 1.5");
        // Half a second later it is half the span lower, on its way down.
        Assert.Equal(height - 0.25f, Find("ArrowHead").transform.localPosition.y, 2);
    }

    [Fact]
    public void TheBallRollsRelativeToTheCameraAndJumpPushesItUp()
    {
        Run(Level1 + "axis Vertical 1\nwait 1");
        var rolling = Find("Ball").GetComponent<Rigidbody>().velocity;
        // With the camera facing along z, forward input rolls the ball straight along z with no
        // sideways or vertical speed.
        Assert.True(rolling.z > 1 && System.Math.Abs(rolling.x) < 0.01f && rolling.y == 0);
        // A tenth of a second of Jump is enough to give the ball upward speed.
        Run(Level1 + "axis Jump 1\nwait 0.1");
        Assert.True(Find("Ball").GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void MoreGamesOpensThePublishersStoreSearch() =>
        Assert.Contains("OpenURL market://search?q=pub:Sample Games Studio", Run(Level1 + "click OnMoreGamesClick"));
}
