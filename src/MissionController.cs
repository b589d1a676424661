using UnityEngine;
using UnityEngine.UI;
using System.Linq;

// The missions, done in PlayerPrefs "missionN", and the missions list.
public class MissionController : MonoBehaviour {

    public static string[] missionNumArray = Enumerable.Range(1, 20).Select(i => "Mission " + i).ToArray();
    public static string[] missionArray = {
        "Carry 10 passengers",
        "Drive 5 km",
        "Stop at 3 stations",
        "Pass 5 stations",
        "Carry 50 passengers",
        "Buy a coupe wagon",
        "Drive 20 km",
        "Stop at 10 stations",
        "Save up 5000 $",
        "Carry 200 passengers",
        "Share a screenshot",
        "Drive 50 km",
        "Save up 20000 $",
        "Stop at 30 stations",
        "Add 3 wagons to the train",
        "Carry 500 passengers",
        "Save up 50000 $",
        "Drive 100 km",
        "Pass 50 stations",
        "Save up 100000 $",
    };
    // the value that completes each mission
    public static int[] missionGoals = { 10, 5, 3, 5, 50, 1, 20, 10, 5000, 200, 1, 50, 20000, 30, 3, 500, 50000, 100, 50, 100000 };

    // value is the progress so far; reaching the goal completes a mission once.
    public void startMission(int num, int value) {
        if (PlayerPrefs.GetInt("mission" + num) == 1 || value < missionGoals[num - 1])
            return;
        PlayerPrefs.SetInt("mission" + num, 1);

        ScreenController screen = GetComponent<ScreenController>();
        screen.showScreen(Enums.ScreenState.MissionComplete);
        SFun.getChildGameObject(screen.missionComplete, "text").GetComponent<Text>().text = missionNumArray[num - 1] + "\n" + missionArray[num - 1] + ".";
    }

    // The missions list marks the done ones.
    public void checkMission() {
        for (int i = 1; i <= 20; i++) {
            SFun.getChildGameObject(GetComponent<ScreenController>().missionMenu, "mission" + i + "_done").SetActive(PlayerPrefs.GetInt("mission" + i) == 1);
        }
    }

    // The first mission not done; when all are done, the last one.
    public int currentMission() {
        for (int i = 1; i < 20; i++) {
            if (PlayerPrefs.GetInt("mission" + i) == 0)
                return i;
        }
        return 20;
    }
}
