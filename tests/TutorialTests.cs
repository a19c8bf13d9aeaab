/*
 * Uses one data directory across two runs to check that finishing the tutorial turns it off for
 * later runs and that the How to play switch turns it back on.
 */
using Xunit;

public class TutorialTests
{
    // The tutorial's two levels end in the menu, it stays off across runs, and the How to
    // play switch turns it on again.
    [Fact]
    public void TutorialRunsOnceAndCanBeTurnedOnAgain()
    {
        string dir = Play.NewDataDir();
        // The first drag clears level one, the next four drags solve level two, and the waits let
        // each level end before the following snapshot.
        string first = Play.RunIn(dir, "tap Play", "show", "drag 2 0 2 4", "wait 1", "show", "drag 4 4 0 4", "drag 4 2 4 4", "drag 2 3 3 3",
            "drag 2 0 2 4", "wait 4", "show", "tap Play", "show");
        string one = Play.Shown(first, 1);
        Assert.Contains("scene: TutorialScene", one);
        Assert.Contains("TutorialLevelOneText: ", one);
        Assert.Contains("blocks: Block_0@2,0\n", one);
        string two = Play.Shown(first, 2);
        Assert.Contains("TutorialLevelTwoText: ", two);
        Assert.Contains("Arrow(hand on Block_3)", two);
        Assert.Contains("scene: MainMenuScene", Play.Shown(first, 3));
        Assert.Contains("scene: ModeScene", Play.Shown(first, 4));
        string second = Play.RunIn(dir, "tap Play", "show", "tap BackButton", "tap Options", "tap HowToPlay", "tap TutorialOnOff", "show",
            "tap BackButton", "tap BackButton", "tap Play", "show");
        // In the second run, tapping Play opens the mode screen, which shows that the off setting
        // from the first run was kept.
        Assert.Contains("scene: ModeScene", Play.Shown(second, 1));
        Assert.Contains("TutorialOnOff(on)", Play.Shown(second, 2));
        Assert.Contains("scene: TutorialScene", Play.Shown(second, 3));
    }
}
