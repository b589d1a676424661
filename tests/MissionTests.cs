/*
 * Covers the missions list, the way the upgrades menu steps back, and the tutorial hints that
 * appear when leaving menus. Tests move through screens only by commands. State such as the train
 * state and an open hint carries from one command to the next within a test, so the order of the
 * runs matters.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest {

    [Fact]
    public void theMissionsListMarksDoneMissionsAndShowsAPressedOne() {
        // Sharing and then closing the share window is what marks mission11 done before the list
        // opens.
        run("Share", "ShareClose", "showMissions");
        Assert.Contains("share: " + LanguageController.shareS[0], output.ToString());
        Assert.True(screen.missionMenu.activeSelf);
        Assert.True(active("mission11_done"));
        Assert.False(active("mission1_done"));

        run("press mission6", "showMission");
        Assert.Equal("Mission 6\nBuy a coupe wagon.", ScreenController.windowText.text);
        Assert.True(active("close"));
        Assert.False(active("no") || active("yes"));
    }

    [Fact]
    public void theUpgradesMenuStepsBackStopsTheTrainAndShowsTheMissionHintOnce() {
        run("StartGame", "chooseTrain 1", "closeBox", "showCategory 10");
        Assert.True(active("category_layout"));
        Assert.Equal(Enums.TrainState.Stop, main.trainState);

        run("showCategory 1");
        Assert.True(active("engine_layout"));
        Assert.False(active("category_layout"));
        // Here 100 returns from the layout opened by 5 to the wagon scroll layout. Each later 100
        // goes one level further up, and the last one leaves the menu.
        run("showCategory 3", "showCategory 5", "showCategory 100");
        Assert.True(active("wagon_layout_scroll"));
        Assert.False(active("wagon_layout"));
        run("showCategory 100");
        Assert.True(active("category_layout"));

        run("showCategory 100");
        Assert.False(screen.prefsMenu.activeSelf);
        Assert.Equal(Enums.TrainState.Move, main.trainState);
        Assert.True(screen.tutorialMenu.activeSelf);
        Assert.True(active("mission_text") && active("mission_text_current"));
        Assert.Equal(TutorialController.tutorText[9], text("tutor_text"));

        // the open hint blocks the menu until it is closed
        run("showCategory 10");
        Assert.False(screen.prefsMenu.activeSelf);
        run("closeTutor", "showCategory 10");
        Assert.False(screen.tutorialMenu.activeSelf || active("mission_text"));
        Assert.True(screen.prefsMenu.activeSelf);

        // After the hint is closed, showCategory 0 leaves the menu without bringing the hint back.
        run("showCategory 0");
        Assert.False(screen.tutorialMenu.activeSelf);
    }

    [Fact]
    public void theFreeMoneyHintShowsOnEverySecondReturn() {
        run("showMissions", "Back");
        Assert.False(screen.tutorialMenu.activeSelf);
        // The first return from the missions list shows no hint; the second shows it, together
        // with the free button.
        run("showMissions", "Back");
        Assert.True(screen.tutorialMenu.activeSelf);
        Assert.True(active("free"));
        Assert.Equal(TutorialController.tutorText[10], text("tutor_text"));
    }
}
