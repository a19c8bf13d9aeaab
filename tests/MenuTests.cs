/*
 * Runs the game as a separate process and checks menu navigation, the options screens and their
 * switches, the outbound links, and statistics kept in a shared data directory. Each `show` in a
 * command list becomes a snapshot that Play.Shown reads back by its 1-based position, so these
 * asserts depend on how many `show` commands there are and in what order.
 */
using Xunit;

public class MenuTests
{
    // Main menu > mode > difficulty > level list, and back each step to the main menu.
    [Fact]
    public void MenusStepForwardAndBack()
    {
        // TutorialOff comes first so that tapping Play opens the mode screen rather than the
        // tutorial scene.
        string output = Play.Run(Play.Commands(Play.TutorialOff, "tap Play", "show", "tap ChallengeMode", "show", "tap Easy", "show",
            "tap BackButton", "show", "tap BackButton", "show", "tap BackButton", "show"));
        Assert.Contains("scene: ModeScene", Play.Shown(output, 1));
        Assert.Contains("buttons: ChallengeMode RelaxMode\n", Play.Shown(output, 1));
        Assert.Contains("buttons: Easy Normal Hard Expert\n", Play.Shown(output, 2));
        string levels = Play.Shown(output, 3);
        Assert.Contains("scene: LevelScene", levels);
        Assert.Contains("LevelSelect", levels);
        Assert.Contains("levels: 1 ", levels);
        // This is searched in the whole output, so it passes wherever the difficulty label was
        // printed during the run.
        Assert.Contains("BoardDifficultyLabel: Easy", output);
        Assert.DoesNotContain("LevelSelect", Play.Shown(output, 4));
        Assert.Contains("buttons: Easy Normal Hard Expert\n", Play.Shown(output, 4));
        Assert.Contains("buttons: ChallengeMode RelaxMode\n", Play.Shown(output, 5));
        Assert.Contains("showing: MainMenu", Play.Shown(output, 6));
    }

    // Options, how to play with the tutorial switch, credits, and the sound switches.
    [Fact]
    public void OptionsSwitchSoundAndMusic()
    {
        // A fresh data directory starts with the tutorial on, so the first How to play snapshot
        // shows the switch on and one tap turns it off.
        string output = Play.Run("tap Options", "tap HowToPlay", "show", "tap TutorialOnOff", "show", "tap BackButton",
            "tap Credits", "show", "tap BackButton", "tap GameSound", "tap BGMusic", "show", "tap BGMusic", "show");
        Assert.Contains("TutorialOnOff(on)", Play.Shown(output, 1));
        Assert.Contains("TutorialOnOff(off)", Play.Shown(output, 2));
        Assert.Contains("showing: OptionsScreen, CreditContent", Play.Shown(output, 3));
        string off = Play.Shown(output, 4);
        // After one tap each, both sound switches show their off sprites and the music stops; a
        // second BGMusic tap starts it again.
        Assert.Contains("GameSound(Gamesound_off) BGMusic(music_off)", off);
        Assert.Contains("music: stopped", off);
        Assert.Contains("BGMusic(music_on)", Play.Shown(output, 5));
        Assert.Contains("music: playing", Play.Shown(output, 5));
    }

    // More games, Facebook and rate me open their addresses.
    [Fact]
    public void LinksOpenTheirAddresses()
    {
        string output = Play.Run("tap MoreGames", "tap Facebook", "tap RateMe");
        Assert.Contains("open: market://search?q=SampleGameStudio", output);
        Assert.Contains("open: https://www.facebook.com/SampleGameStudio", output);
        Assert.Contains("open: market://details?id=com.example.sail", output);
    }
}

public class StatisticsTests
{
    // The statistics count a won board, survive a restart, and reset only on Yes.
    [Fact]
    public void StatisticsAreKeptAcrossRunsAndResetOnYes()
    {
        // Both runs share this one directory, so the preferences and records written by the first
        // process are read by the second.
        string dir = Play.NewDataDir();
        // Sound and music are turned off here, and the first snapshot of the second run checks
        // that they stayed off.
        string first = Play.RunIn(dir, Play.Commands(Play.TutorialOff, "tap Options", "tap GameSound", "tap BGMusic", "tap BackButton",
            "tap Play", "tap ChallengeMode", "tap Easy", "tap 1", Play.SolutionDrags("EasyBoards", 1), "wait 6"));
        Assert.Contains("play: score ", first);
        // Snapshots 3 and 4 come before and after the No answer, which leaves the count at 1;
        // after Yes, snapshot 5 shows the counts back at 0.
        string second = Play.RunIn(dir, "tap Options", "show", "tap HowToPlay", "show", "tap BackButton", "tap Stats", "show",
            "tap ResetStats", "tap NoBTN", "tap Options", "tap Stats", "show", "tap ResetStats", "tap YesBTN", "tap Stats", "show");
        Assert.Contains("GameSound(Gamesound_off) BGMusic(music_off)", Play.Shown(second, 1));
        Assert.Contains("TutorialOnOff(off)", Play.Shown(second, 2));
        string stats = Play.Shown(second, 3);
        Assert.Contains("TotalBoardsCleared: 1\n", stats);
        Assert.Contains("TotalBoardsClearedPerfect: 1\n", stats);
        Assert.Contains("EasyBoardsCleared: 1\n", stats);
        Assert.Contains("EasyClearedPerfect: 1\n", stats);
        // Each difficulty reports 60 boards, which matches the highest board number reached in the
        // level list.
        foreach (string d in new[] { "Easy", "Normal", "Hard", "Expert" }) Assert.Contains(d + "BoardsTotal: 60\n", stats);
        Assert.Contains("TotalBoardsCleared: 1\n", Play.Shown(second, 4));
        Assert.Contains("TotalBoardsCleared: 0\n", Play.Shown(second, 5));
        Assert.Contains("EasyClearedPerfect: 0\n", Play.Shown(second, 5));
    }
}
