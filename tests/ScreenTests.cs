/*
 * Checks that the shop returns to the screen it was opened from, and that saving the share card
 * writes an image and completes mission 11.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest {

    [Fact]
    public void theShopClosesBackToWhereItWasOpened() {
        run("showShop", "closeShop");
        Assert.True(screen.startScreen.activeSelf);
        Assert.False(screen.shopMenu.activeSelf);

        run("StartGame", "showShop", "closeShop");
        Assert.False(screen.startScreen.activeSelf || screen.shopMenu.activeSelf);
        Assert.True(screen.chooseMenu.activeSelf);

        run("chooseTrain 1", "closeBox", "showShop", "closeShop");
        Assert.False(screen.chooseMenu.activeSelf || screen.shopMenu.activeSelf);
    }

    [Fact]
    public void shareSaveWritesASquarePngAndCompletesTheShareMission() {
        // Clearing the folder lets Assert.Single find only the image this test writes.
        foreach (string old in Directory.GetFiles(Application.persistentDataPath)) {
            File.Delete(old);
        }
        PlayerPrefs.SetInt("countpasstravel", 42);
        PlayerPrefs.SetInt("countkm", 7);
        run("Share Save");
        Assert.Equal(LanguageController.sharePassS[0] + "42", text("countpasstravel_share"));
        Assert.Equal(LanguageController.shareKmS[0] + "7", text("countkm_share"));
        Assert.Contains("toast: " + LanguageController.saveS[0], output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("mission11"));

        // the PNG's header holds its width and height
        byte[] png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(Application.persistentDataPath, "img_*.png")));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[0..4]);
        // A PNG starts with an 8-byte signature followed by the IHDR length and type, so bytes 16
        // to 19 hold the width and bytes 20 to 23 the height, both big-endian. Equal slices mean
        // the image is square.
        Assert.Equal(png[16..20], png[20..24]);
        // Only the low two bytes of the width are read: 2*256+128 = 640.
        Assert.Equal(640, png[18] * 256 + png[19]);
    }
}
