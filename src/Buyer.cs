/*
 * Keeps the price tables and charges purchases against the PlayerPrefs balance "allmoney". showBuy
 * turns the name of the pressed upgrades-menu button into a pending choice, then opens the box
 * with the amount. That choice is held in the statics buyedNum and addMoney and in
 * ScreenController.showBoxState. buyObject only checks the balance and takes the money. checkPrefs
 * redraws the menu from MainController.currentPrefs, so it shows the levels and wagon counts as
 * they stand when it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

// Prices, buying and selling, and the upgrades menu's state.
public class Buyer : MonoBehaviour {

    // by level from 0; level 1 is free
    public int[] pricesEngine = { 0, 1000, 5000, 20000 };
    public int[] pricesStop = { 0, 800, 4000, 15000 };
    public int[] pricesBrake = { 0, 600, 3000, 12000 };
    // reserve, coupe, SV
    public int[] pricesWagons = { 500, 1500, 4000 };
    /// <summary>
    /// Returned by GetPrice for every type outside 0 to 3, not only for 4.
    /// </summary>
    public int priceTrain = 30000;

    /// <summary>
    /// For a purchase, the level or wagon kind counted from 0; for a sale, the wagon kind counted
    /// from 1.
    /// </summary>
    public static int buyedNum;
    /// <summary>
    /// What a sale pays: half the wagon price, rounded down by integer division.
    /// </summary>
    public static int addMoney;

    // Types: 0 engine, 1 stop, 2 wagon, 3 brake, 4 the third train.
    public int GetPrice(int type, int num = 0) {
        switch (type) {
            // num indexes the table directly, so a level past 3 or a wagon kind past 2 throws
            // IndexOutOfRangeException.
            case 0: return pricesEngine[num];
            case 1: return pricesStop[num];
            case 2: return pricesWagons[num];
            case 3: return pricesBrake[num];
            default: return priceTrain;
        }
    }

    public Enums.BuyState buyObject(int type, int num = 0) {
        // A balance equal to the price is enough: 1000 against the engine level 2 price of 1000
        // buys and leaves 0. The train's levels are not changed here.
        int price = GetPrice(type, num);
        int money = PlayerPrefs.GetInt("allmoney");
        if (money < price)
            return Enums.BuyState.Nomoney;
        PlayerPrefs.SetInt("allmoney", money - price);
        return Enums.BuyState.Buy;
    }

    // The level, wagon and sell buttons of the upgrades menu, read from the pressed button's name.
    public void showBuy() {
        string objName = EventSystem.current.currentSelectedGameObject.name;
        // All digits of the name joined together: engine3 gives 3. A name with no digit makes
        // Int32.Parse throw FormatException.
        int num = Int32.Parse(System.Text.RegularExpressions.Regex.Replace(objName, "[^0-9]", ""));
        TrainPrefs prefs = GetComponent<MainController>().currentPrefs;
        // Same order as the 1 to 3 of the sellN and wagonN names.
        int[] wagons = { prefs.wagonReserve, prefs.wagonCoupe, prefs.wagonSV };
        int type;

        if (objName.StartsWith("sell")) {
            // sellN counts from 1, and sells only a wagon that the train has
            if (wagons[num - 1] == 0)
                return;
            buyedNum = num;
            // sell1 pays 500 / 2 = 250.
            addMoney = pricesWagons[num - 1] / 2;
            ScreenController.showBoxState = Enums.ShowBox.SellWagon;
            GetComponent<ScreenController>().showBox(LanguageController.sellS[LanguageController.langNum] + " " + addMoney + " $?", true, true, false);
            return;
        }

        // a level that the train already has opens nothing
        buyedNum = num - 1;
        if (objName.StartsWith("engine")) {
            if (buyedNum <= prefs.currentEngine)
                return;
            type = 0;
            ScreenController.showBoxState = Enums.ShowBox.BuyEngine;
        }
        else if (objName.StartsWith("stop")) {
            if (buyedNum <= prefs.currentStop)
                return;
            type = 1;
            ScreenController.showBoxState = Enums.ShowBox.BuyStop;
        }
        else if (objName.StartsWith("brake")) {
            if (buyedNum <= prefs.currentBrake)
                return;
            type = 3;
            ScreenController.showBoxState = Enums.ShowBox.BuyBrake;
        }
        else {
            // Any other name, such as the wagonN buttons, is a wagon purchase with no check
            // against the train: wagon3 asks 4000.
            type = 2;
            ScreenController.showBoxState = Enums.ShowBox.BuyWagon;
        }
        GetComponent<ScreenController>().showBox(LanguageController.buyS[LanguageController.langNum] + " " + GetPrice(type, buyedNum) + " $?", true, true, false);
    }

    // The upgrades menu shows the current levels, the wagon counts and the balance.
    public void checkPrefs() {
        TrainPrefs prefs = GetComponent<MainController>().currentPrefs;
        GameObject prefsMenu = GetComponent<ScreenController>().prefsMenu;
        int[] wagons = { prefs.wagonReserve, prefs.wagonCoupe, prefs.wagonSV };

        for (int i = 1; i <= 4; i++) {
            // Levels are stored from 0, so marker i shows when the level is i - 1, which leaves
            // exactly one shown per row.
            SFun.getChildGameObject(prefsMenu, "engine" + i + "_select").SetActive(i - 1 == prefs.currentEngine);
            SFun.getChildGameObject(prefsMenu, "stop" + i + "_select").SetActive(i - 1 == prefs.currentStop);
            SFun.getChildGameObject(prefsMenu, "brake" + i + "_select").SetActive(i - 1 == prefs.currentBrake);
            // There are only three wagon kinds, so the count is skipped on the fourth pass.
            if (i < 4)
                SFun.getChildGameObject(prefsMenu, "wagon" + i + "_count").GetComponent<Text>().text = wagons[i - 1].ToString();
        }
        SFun.getChildGameObject(prefsMenu, "money_text").GetComponent<Text>().text = PlayerPrefs.GetInt("allmoney") + " $";
    }
}
