// The game's texts: one array per text, indexed by langNum (0 is English).
public static class LanguageController {

    /// <summary>
    /// Index into every array below. Each array holds only an English entry, so any other value
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static int langNum = 0;

    // start screen
    public static string[] advS = { "Ad" };
    public static string[] socialS = { "Follow us" };

    // upgrades menu
    public static string[] engineS = { "Engine" };
    public static string[] stopS = { "Stop" };
    public static string[] wagonS = { "Wagons" };
    public static string[] brakeS = { "Brake" };
    /// <summary>
    /// Levels 1 to 4 are indices 0 to 3 of Buyer's price tables and of the stored levels.
    /// </summary>
    public static string[] level1S = { "Level 1" };
    public static string[] level2S = { "Level 2" };
    public static string[] level3S = { "Level 3" };
    public static string[] level4S = { "Level 4" };
    public static string[] wagonReserveS = { "Reserved seat" };
    public static string[] wagonCoupeS = { "Coupe" };
    public static string[] wagonSvS = { "Sleeper" };

    public static string[] packetS = { "Packs" };
    public static string[] passedS = { "Station passed" };

    // share screen
    public static string[] sharePassS = { "Passengers: " };
    /// <summary>
    /// The trailing space keeps the label apart from whatever is appended to it.
    /// </summary>
    public static string[] shareKmS = { "Km: " };
    public static string[] saveS = { "Saved" };
    public static string[] shareS = { "My train ride!" };

    // the box
    public static string[] noMoneyS = { "Not enough money. Open the shop?" };
    /// <summary>
    /// Buyer and MainController append the amount and " $?": "Buy for 5000 $?".
    /// </summary>
    public static string[] buyS = { "Buy for" };
    public static string[] sellS = { "Sell for" };
    /// <summary>
    /// Followed by videoMoney: "Watch a video for 1000 $?".
    /// </summary>
    public static string[] freeMoneyS = { "Watch a video for" };
    public static string[] videoTrainS = { "Watch a video to open this train?" };

    // shop prices
    public static string[] priceEngineS = { "$0.99" };
    /// <summary>
    /// Fixed store prices in real money, separate from the in-game $ amounts in Buyer.
    /// </summary>
    public static string[] priceStopS = { "$0.99" };
    public static string[] priceWagonS = { "$0.99" };
    public static string[] priceBrakeS = { "$0.99" };
    public static string[] priceNoAdsS = { "$1.99" };
    public static string[] price50kS = { "$0.99" };
    public static string[] price250kS = { "$2.99" };
    public static string[] price1000kS = { "$7.99" };
}
