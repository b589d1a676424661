/*
 * Checks what the start screen shows right after the scene is built, and how launch adverts and
 * link commands report to the console.
 */
using System.Text.RegularExpressions;
using Dordevel;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest {

    [Fact]
    public void launchShowsTheStartScreenWithItsTextsAndPrices() {
        Buyer buyer = Program.game.GetComponent<Buyer>();
        Assert.True(screen.startScreen.activeSelf);
        Assert.False(screen.shopMenu.activeSelf || screen.boxWindow.activeSelf || screen.prefsMenu.activeSelf);
        Assert.Equal(LanguageController.advS[0], text("adv_text"));
        Assert.Equal(LanguageController.level4S[0], text("brake4_toptext"));
        Assert.Equal(LanguageController.price1000kS[0], text("money1000_price"));
        // The price arrays are zero-based, so engine2 shows pricesEngine[1] and wagon3 shows
        // pricesWagons[2].
        Assert.Equal(buyer.pricesEngine[1] + " $", text("engine2_text"));
        Assert.Equal(buyer.pricesWagons[2] + " $", text("wagon3_text"));
        Assert.True(active("choose2_lock") && active("choose3_lock"));

        // The share card's inner rect must be square, with its height equal to its width.
        Rect share = ((RectTransform)Program.find("share_inner").transform).rect;
        Assert.Equal(share.height, share.width);
    }

    [Fact]
    public void theLaunchAdvertIsPolledUntilReady() {
        // For the first 1.5 seconds the ad is not ready. Once it is flagged ready, it is shown
        // within the next 0.6 seconds, which the test sees as the flag cleared and a log line.
        Engine.Frame(1.5f);
        DordevelAds.isAdReady = true;
        Engine.Frame(0.6f);
        Assert.False(DordevelAds.isAdReady);
        Assert.Contains("advert shown", output.ToString());
    }

    [Fact]
    public void aScreenChangeCancelsTheLaunchAdvert() {
        DordevelAds.isAdReady = true;
        run("StartGame");
        Engine.Frame(2);
        // After StartGame the launch advert no longer shows, so the ready flag survives two
        // seconds of frames.
        Assert.True(DordevelAds.isAdReady);
    }

    [Fact]
    public void linksAndAnAdvertEveryThirdScreenChange() {
        run("More", "StartSocial VK", "Adv", "StartGame", "showShop", "closeShop", "showShop");
        string printed = output.ToString();
        Assert.Contains("open: market://search", printed);
        Assert.Contains("open: https://vk.com/", printed);
        Assert.Contains("advert button", printed);
        // The count is exact, so these commands must show the screen-change advert twice, no more
        // and no fewer.
        Assert.Equal(2, Regex.Matches(printed, "admob advert").Count);
    }
}
