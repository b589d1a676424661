/*
 * Drives the upgrade shop through commands and checks balances, chosen levels and saved prefs
 * after each purchase or sale. Each test seeds "allmoney", runs a press, buy and confirm sequence,
 * and reads the result back through the GameTest helpers. The no-money test seeds nothing, so it
 * starts from the zero balance that fresh prefs give.
 */
using UnityEngine;
using Xunit;

public class BuyerTests : GameTest {

    [Fact]
    public void levelsAreBoughtWithEnoughMoney() {
        PlayerPrefs.SetInt("allmoney", 3000);
        // Engine2 maps to the zero-based currentEngine 1, and the confirmed buy takes 3000 down to
        // 2000, so it costs 1000 here.
        run("showCategory 10", "showCategory 1", "press engine2", "showBuy", "showBoxYes");
        Assert.Equal(2000, money);
        Assert.Equal(1, main.currentPrefs.currentEngine);
        Assert.Equal(1, PlayerPrefs.GetInt("currentEngine"));
        Assert.True(active("engine2_select"));
        Assert.False(active("engine1_select"));
        Assert.Equal("2000 $", text("money_text"));

        // a level the train has opens nothing
        run("press engine1", "showBuy");
        Assert.False(screen.boxWindow.activeSelf);

        // The second levels of stop and brake together take the balance from 2000 to 600, a spend
        // of 1400.
        run("press stop2", "showBuy", "showBoxYes", "press brake2", "showBuy", "showBoxYes");
        Assert.Equal(1, main.currentPrefs.currentStop);
        Assert.Equal(1, main.currentPrefs.currentBrake);
        Assert.Equal(600, money);
    }

    [Fact]
    public void withoutMoneyTheNoMoneyBoxOffersTheShopAndAVideo() {
        run("press engine3", "showBuy", "showBoxYes");
        Assert.Equal(LanguageController.noMoneyS[0], ScreenController.windowText.text);
        Assert.True(active("yes") && active("no") && active("adv"));
        Assert.Equal(screen.shopButton, Program.find("yes").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal(0, main.currentPrefs.currentEngine);

        run("showAdv");
        Assert.Equal(main.videoMoney, money);

        // The first showBoxYes confirms the buy and opens the no-money box; the second presses
        // that box's shop button.
        run("press engine3", "showBuy", "showBoxYes", "showBoxYes");
        Assert.True(screen.shopMenu.activeSelf);
        Assert.False(screen.boxWindow.activeSelf);
    }

    [Fact]
    public void aCoupeWagonIsBought() {
        PlayerPrefs.SetInt("allmoney", 2000);
        run("press wagon2", "showBuy", "showBoxYes");
        Assert.Equal(1, main.currentPrefs.wagonCoupe);
        Assert.Equal("1", text("wagon2_count"));
        Assert.Equal(500, money);
        Assert.Equal(1, PlayerPrefs.GetInt("mission6"));
    }

    [Fact]
    public void aWagonIsSoldOnlyWhileTheTrainHasOne() {
        PlayerPrefs.SetInt("allmoney", 4800);
        run("press sell1", "showBuy", "showBoxYes");
        Assert.Equal(3, main.currentPrefs.wagonReserve);
        // GetInt falls back to 4, so reading 3 shows the key was written and not just the field
        // changed.
        Assert.Equal(3, PlayerPrefs.GetInt("wagonReserve", 4));
        Assert.Equal(4800 + Buyer.addMoney, money);
        // the balance reaches the first money mission
        Assert.True(screen.missionComplete.activeSelf);
        Assert.Equal(MissionController.missionNumArray[8] + "\n" + MissionController.missionArray[8] + ".",
            SFun.getChildGameObject(screen.missionComplete, "text").GetComponent<UnityEngine.UI.Text>().text);

        // The train has no wagon of the second type, so a sale of it opens no box.
        run("press sell2", "showBuy");
        Assert.False(screen.boxWindow.activeSelf);
    }
}
