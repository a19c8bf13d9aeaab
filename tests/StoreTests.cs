/*
 * Covers buying and earning hints and the ad schedule. The first two classes run the game as a
 * process. PurchaseTests calls PurchaseController in-process against a fresh ControlCenter; it
 * shares static state, so it runs in the Game statics collection.
 */
using System.IO;
using System.Linq;
using Xunit;

public class StoreTests
{
    // With no hints left the store opens; the free video gives three hints once in 30
    // minutes; purchases answered unpaid grant nothing; closing it gives back a live board.
    [Fact]
    public void HintStoreGivesFreeHintsAndGrantsNothingUnpaid()
    {
        string dir = Play.NewDataDir();
        // Seeding the preferences with Tutorial 0 and Hints 0 skips the tutorial and makes the
        // first Hints tap open the store.
        File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), "Tutorial\t0\nHints\t0\n");
        string output = Play.RunIn(dir, "tap Play", "tap ChallengeMode", "tap Easy", "tap 1", "tap Hints", "show", "tap FreeHints",
            "tap Hints500", "tap Hints110", "tap RemoveAds", "show", "tap CloseStore", "drag 2 3 3 3", "show",
            "tap Hints", "tap Reset", "tap Hints", "tap Reset", "tap Hints", "tap Reset", "tap Hints", "show");
        Assert.Contains("message: Oops Looks Like You Dont Have Anymore Hints Left / Buy More Hints!!", output);
        Assert.Contains("buttons: FreeHints Hints500 Hints110 RemoveAds CloseStore\n", Play.Shown(output, 1));
        Assert.Contains("ads: video rewardedVideoZone played", output);
        foreach (string sku in new[] { "hints_500_managed", "hints_110_managed", "remove_ads" })
            Assert.Contains("store: purchase " + sku + " not paid", output);
        // Snapshot 2 comes after the video and the three unpaid purchases: only the video's three
        // hints have arrived, and the free button is disabled with its later-message label.
        string afterVideo = Play.Shown(output, 2);
        Assert.Contains("HintsLeft: 3\n", afterVideo);
        Assert.Contains("FreeHints[disabled]", afterVideo);
        Assert.Contains("FreeHintsLabel: Check Back Later For Free Hints!\n", afterVideo);
        // After the store closes, the board still takes a drag, so its move count reads 1.
        Assert.Contains("buttons: Hints Left Right Reset Home\n", Play.Shown(output, 3));
        Assert.Contains("Count: 1\n", Play.Shown(output, 3));
        // The three hints are used one per Hints tap, with a reset between each, and the free
        // button stays disabled, so the last snapshot shows 0.
        Assert.Contains("FreeHints[disabled]", Play.Shown(output, 4));
        Assert.Contains("HintsLeft: 0\n", Play.Shown(output, 4));
    }
}

public class AdTests
{
    /// <summary>
    /// Builds the drags that solve each easy board from `from` to `to` inclusive, with a pause
    /// after each win so the next board can load.
    /// </summary>
    static string[] Wins(int from, int to)
    {
        return Enumerable.Range(from, to - from + 1).SelectMany(b => Play.Commands(Play.SolutionDrags("EasyBoards", b), "wait 2")).ToArray();
    }

    // Every eighth board load shows an interstitial; five boards won in a row bring a video
    // and the rating question, which REMIND lets come back and RATED stops.
    [Fact]
    public void AdsAndTheRatingQuestionComeAsTheBoardsAreWon()
    {
        string output = Play.Run(Play.Commands(Play.Open("RelaxMode", "Easy", "tap 1"), Wins(1, 5), "answer REMIND",
            Wins(6, 10), "answer RATED", Wins(11, 15), "show"));
        string[] lines = output.Split('\n');
        Assert.Equal(2, lines.Count(l => l.StartsWith("ad: interstitial")));
        Assert.Equal(3, lines.Count(l => l == "ads: video defaultVideoAndPictureZone played"));
        Assert.Equal(2, lines.Count(l => l.StartsWith("dialog: Like Our Game?")));
        int interstitial = System.Array.FindIndex(lines, l => l.StartsWith("ad: interstitial"));
        // Counting the printed drag 2 0 2 4 commands before the first interstitial fixes where in
        // the run of wins that ad appears.
        Assert.Equal(7, lines.Take(interstitial).Count(l => l.StartsWith("> drag 2 0 2 4")));
        // Fifteen wins in relax mode starting at board 1 leave board 16 showing.
        Assert.Contains("PuzzleCountLabel: 16\n", Play.Shown(output));
    }
}

[Collection("Game statics")]
public class PurchaseTests
{
    /// <summary>
    /// Builds a ControlCenter with 10 hints and ads not removed, plus a HintsLeft object with a
    /// label for the purchase path to update.
    /// </summary>
    static PurchaseController Store()
    {
        UnityEngine.GameObject go = new UnityEngine.GameObject("PurchaseRule");
        ControlCenter.Instance = go.AddComponent<ControlCenter>();
        ControlCenter.allGameObjects["HintsLeft"] = new UnityEngine.GameObject("HintsLeft");
        ControlCenter.allGameObjects["HintsLeft"].AddComponent<UILabel>();
        ControlCenter.Instance.HintsLeft = 10;
        ControlCenter.Instance.IsAdRemove = false;
        return go.AddComponent<PurchaseController>();
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothing()
    {
        PurchaseController store = Store();
        store.PurchaseItem("hints_500_managed");
        store.PurchaseItem("remove_ads");
        Assert.Equal(10, ControlCenter.Instance.HintsLeft);
        Assert.False(ControlCenter.Instance.IsAdRemove);
    }

    [Fact]
    public void APaidPurchaseGrantsItsItem()
    {
        PurchaseController store = Store();
        // This is called before each purchase that should succeed; without it, the purchase is
        // answered unpaid, as in the test above.
        AndroidBilling.PayNextPurchase();
        store.PurchaseItem("hints_500_managed");
        // The 500 hints are added to the 10 set up, so the total is 510, and the label text shows
        // the same number.
        Assert.Equal(510, ControlCenter.Instance.HintsLeft);
        Assert.Equal("510", ControlCenter.allGameObjects["HintsLeft"].GetComponent<UILabel>().text);
        AndroidBilling.PayNextPurchase();
        store.PurchaseItem("remove_ads");
        Assert.True(ControlCenter.Instance.IsAdRemove);
        Assert.Equal(510, ControlCenter.Instance.HintsLeft);
    }
}
