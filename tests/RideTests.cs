/*
 * Plays rides from choosing a train to returning to the start screen, and covers buying or
 * video-unlocking the locked trains.
 */
using Dordevel;
using UnityEngine;
using Xunit;

public class RideTests : GameTest {

    [Fact]
    public void aRideStartsWithTheMissionBoxAndEndsOnTheStartScreen() {
        run("StartGame", "chooseTrain 1");
        Assert.False(screen.startScreen.activeSelf || screen.chooseMenu.activeSelf);
        Assert.True(active("choose1_select"));
        // Choosing a train opens a mission box for mission 0 that has only a close button. The
        // train moves only after that box is closed.
        Assert.Equal(MissionController.missionNumArray[0] + "\n" + MissionController.missionArray[0] + ".", ScreenController.windowText.text);
        Assert.True(active("close"));
        Assert.False(active("no") || active("yes"));

        run("closeBox");
        Assert.Equal(Enums.TrainState.Move, main.trainState);

        // The distance is set directly so that Back has something to log. The log shows Km 12, and
        // the distance is then reset to 0.
        main.currentKm = 12;
        run("Back");
        Assert.True(screen.startScreen.activeSelf);
        Assert.Equal(Enums.TrainState.None, main.trainState);
        Assert.Equal(0, main.currentKm);
        Assert.Contains("analytics: End train.Pressed {Money: 0, Km: 12", output.ToString());
    }

    [Fact]
    public void backWithAnAdvertReadyShowsItAndStillEndsTheRide() {
        run("StartGame", "chooseTrain 1", "closeBox");
        main.currentKm = 12;
        // A ready advert is used up on Back, and the ride still returns to the start screen.
        DordevelAds.isAdReady = true;
        run("Back");
        Assert.False(DordevelAds.isAdReady);
        Assert.True(screen.startScreen.activeSelf);
        Assert.Equal(0, main.currentKm);
    }

    [Fact]
    public void theThirdTrainIsBoughtAndTheSecondOpensForAVideo() {
        run("StartGame", "chooseTrain 3", "showBoxYes");
        Assert.Equal(Enums.ShowBox.NoMoney, ScreenController.showBoxState);
        Assert.True(active("choose3_lock"));

        // Seeding exactly GetPrice(4) makes the buy leave 0, which ties the third train's price to
        // that call.
        PlayerPrefs.SetInt("allmoney", Program.game.GetComponent<Buyer>().GetPrice(4));
        run("chooseTrain 3", "showBoxYes");
        Assert.False(active("choose3_lock"));
        Assert.Equal(0, money);

        // The balance is now 0, so this unlock does not come from money.
        run("chooseTrain 2", "showBoxYes");
        Assert.False(active("choose2_lock"));
        run("chooseTrain 2");
        Assert.True(active("choose2_select"));
        Assert.Equal(Enums.ShowBox.ShowMission, ScreenController.showBoxState);
    }

    [Fact]
    public void freeMoneyPaysTheVideosReward() {
        run("freeMoney", "showBoxYes");
        Assert.Equal(main.videoMoney, money);
    }
}
