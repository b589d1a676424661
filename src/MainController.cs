using UnityEngine;

// The train's upgrades: levels from 0 (level 1) and the number of wagons of each kind.
public class TrainPrefs {
    public int currentEngine, currentStop, currentBrake;
    public int wagonReserve, wagonCoupe, wagonSV;
}

public class MainController : MonoBehaviour {

    public static Enums.VideoType videoType = Enums.VideoType.None;
    public static AdMob adMob = new AdMob();
    static MainController instance;

    public GameObject ads;
    public AudioSource moneyS;
    public TrainPrefs currentPrefs;
    // the reward of a free-money video
    public int videoMoney = 1000;

    // the ride
    public float currentKm;
    public int currentStationStop, passedStationCount;
    public Enums.TrainState trainState = Enums.TrainState.None;

    // the locked train that a video opens
    int chooseNum;

    public static MainController GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
        // a new train has 4 reserve wagons
        currentPrefs = new TrainPrefs {
            currentEngine = PlayerPrefs.GetInt("currentEngine"),
            currentStop = PlayerPrefs.GetInt("currentStop"),
            currentBrake = PlayerPrefs.GetInt("currentBrake"),
            wagonReserve = PlayerPrefs.GetInt("wagonReserve", 4),
            wagonCoupe = PlayerPrefs.GetInt("wagonCoupe"),
            wagonSV = PlayerPrefs.GetInt("wagonSV")
        };
    }

    void Start() {
        openChoose();
    }

    void Update() {
        switch (videoType) {
            case Enums.VideoType.CompletedMoney:
                PlayerPrefs.SetInt("allmoney", PlayerPrefs.GetInt("allmoney") + videoMoney);
                if (!moneyS.isPlaying)
                    moneyS.Play();
                GetComponent<Buyer>().checkPrefs();
                videoType = Enums.VideoType.None;
                break;

            case Enums.VideoType.CompletedChoose:
                PlayerPrefs.SetInt("choose" + chooseNum, 1);
                openChoose();
                videoType = Enums.VideoType.None;
                break;
        }
    }

    public void saveTrainPrefs() {
        PlayerPrefs.SetInt("currentEngine", currentPrefs.currentEngine);
        PlayerPrefs.SetInt("currentStop", currentPrefs.currentStop);
        PlayerPrefs.SetInt("currentBrake", currentPrefs.currentBrake);
        PlayerPrefs.SetInt("wagonReserve", currentPrefs.wagonReserve);
        PlayerPrefs.SetInt("wagonCoupe", currentPrefs.wagonCoupe);
        PlayerPrefs.SetInt("wagonSV", currentPrefs.wagonSV);
    }

    // The ride's counters back to 0, the train not moving.
    public void Reset() {
        currentKm = 0;
        currentStationStop = 0;
        passedStationCount = 0;
        trainState = Enums.TrainState.None;
    }

    public void startTrainMotion() {
        trainState = Enums.TrainState.Move;
    }

    public void stopTrainMotion() {
        trainState = Enums.TrainState.Stop;
    }

    // The locks of trains 2 and 3 stay shown until "choose2" and "choose3" are set.
    public void openChoose() {
        GameObject chooseMenu = GetComponent<ScreenController>().chooseMenu;
        for (int i = 2; i <= 3; i++) {
            SFun.getChildGameObject(chooseMenu, "choose" + i + "_lock").SetActive(PlayerPrefs.GetInt("choose" + i) == 0);
        }
    }

    // The choose screen's train buttons.
    public void chooseTrain(int num) {
        ScreenController screen = GetComponent<ScreenController>();
        string text;

        // A locked train: the third is bought, the second opens for a video.
        if (num > 1 && PlayerPrefs.GetInt("choose" + num) == 0) {
            chooseNum = num;
            if (num == 3) {
                ScreenController.showBoxState = Enums.ShowBox.BuyTrain;
                text = LanguageController.buyS[LanguageController.langNum] + " " + GetComponent<Buyer>().GetPrice(4) + " $?";
            }
            else {
                ScreenController.showBoxState = Enums.ShowBox.ChooseTrain;
                text = LanguageController.videoTrainS[LanguageController.langNum];
            }
            screen.showBox(text, true, true, false);
            return;
        }

        for (int i = 1; i <= 3; i++) {
            SFun.getChildGameObject(screen.chooseMenu, "choose" + i + "_select").SetActive(i == num);
        }
        screen.showScreen(Enums.ScreenState.GameScreen);

        // The box with the current mission; closing it sets the train moving.
        int mission = GetComponent<MissionController>().currentMission();
        ScreenController.showBoxState = Enums.ShowBox.ShowMission;
        screen.showBox(MissionController.missionNumArray[mission - 1] + "\n" + MissionController.missionArray[mission - 1] + ".", false, false, true);
    }

    // The start screen's free-money button.
    public void freeMoney() {
        ScreenController.showBoxState = Enums.ShowBox.GetMoney;
        GetComponent<ScreenController>().showBox(LanguageController.freeMoneyS[LanguageController.langNum] + " " + videoMoney + " $?", true, true, false);
    }
}
