/*
 * Runs the game with a single `show` command and checks the start-up lines printed by the sign-in,
 * push token, ads and store services, then the main menu snapshot.
 */
using Xunit;

public class StartTests
{
    // The main menu shows, the services start, the push token is stored for the player.
    [Fact]
    public void StartUpShowsTheMainMenuWithServicesReady()
    {
        string output = Play.Run("show");
        string player = System.Environment.UserName;
        Assert.Contains("play: player " + player + " signed in", output);
        // The token is matched by pattern because its hex part is not fixed.
        Assert.Matches("app42: token device-[0-9a-f]+ \\(Android\\) stored for " + player, output);
        Assert.Contains("ads: Unity Ads initialized", output);
        Assert.Contains("store: connected", output);
        string shown = Play.Shown(output);
        Assert.Contains("scene: MainMenuScene", shown);
        Assert.Contains("showing: MainMenu", shown);
        Assert.Contains("level grid: " + string.Join(" ", System.Linq.Enumerable.Range(1, 48)) + "\n", shown);
        Assert.Contains("tiles: 36", shown);
        Assert.DoesNotContain("Exception", output);
    }
}
