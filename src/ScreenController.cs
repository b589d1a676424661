/*
 * Drives the game's menu screens: it shows and hides the scene's screen objects, fills their
 * labels with localized prices and text, and runs the shared pop-up box. Awake finds the box
 * buttons and the settings layouts. Start waits one frame, sets up every label and opens the start
 * screen, then polls for an advert to show. showScreen keeps a list of screens opened since the
 * last start screen, and closeShop reads that list to choose where to return. The pop-up box is
 * driven by the static showBoxState: callers set it before calling showBox, and showBoxYes,
 * showAdv and the close methods dispatch on it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using System.Collections.Generic;


public class ScreenController : MonoBehaviour {

    /// <summary>
    /// Scene roots assigned in the inspector; showScreen, showCategory and the share and box
    /// methods switch them on and off with SetActive.
    /// </summary>
    public GameObject startScreen;
    public GameObject chooseMenu;
    public GameObject gameScreen;
    public GameObject gameMenu;
    public GameObject shareMenu;
    public GameObject tutorialMenu;
    public GameObject missionComplete;
    public GameObject missionMenu;
    public GameObject missionNext;
    public GameObject boxWindow;
    public GameObject shopMenu;
    public GameObject prefsMenu;
    public GameObject passedStation;

    //право окно
    GameObject windowNoButton, windowYesButton, windowAdvButton, windowCloseButton;
	/// <summary>
	/// Static, so it is shared by every instance and points at the "windowtext" child of whichever
	/// instance ran Awake last.
	/// </summary>
	public static Text windowText;//текст с права окна

    /// <summary>
    /// showBox puts okButton on the Yes button for a plain box and shopButton when the advert
    /// button is shown.
    /// </summary>
    public Sprite okButton, shopButton;

    /// <summary>
    /// Counts returns to the start screen after the first one; showScreen shows the tutorial hint
    /// on every even count.
    /// </summary>
    int countShow = 0;
    /// <summary>
    /// Shared counter for showAd; it shows an advert on calls where the count is a multiple of
    /// three before being incremented.
    /// </summary>
    public int countGames = 0;



    /// <summary>
    /// Children of prefsMenu found once in Awake; showCategory and the StartScreen case of
    /// showScreen toggle them.
    /// </summary>
    GameObject categoryLayout, engineLayout, stopLayout, brakeLayout, wagonLayout;
    [HideInInspector]
    public GameObject wagonLayoutScroll;
    /// <summary>
    /// Holds the pending advert-polling coroutine so that showScreen, Adv and StartSocial can stop
    /// it with StopCoroutine.
    /// </summary>
    public IEnumerator WaitStartAdCor;

    // Use this for initialization

    //скрываем экраны, обнуляем счетчики
    void Awake () {

        //кнопки всплывающего окна
        windowNoButton = SFun.getChildGameObject(boxWindow, "no");
        // These lookups run in Awake, which Unity calls before Start, so the references are ready
        // before waitStart calls showScreen.
        windowYesButton = SFun.getChildGameObject(boxWindow, "yes");
        windowAdvButton = SFun.getChildGameObject(boxWindow, "adv");
        windowCloseButton = SFun.getChildGameObject(boxWindow, "close");
        // GetComponent<Text> assumes the "windowtext" child carries a UI Text; showBox writes the
        // message into it.
        windowText = SFun.getChildGameObject(boxWindow, "windowtext").GetComponent<Text>();

        // The layouts live under prefsMenu; they must be found while prefsMenu is still reachable,
        // before showScreen hides it.
        categoryLayout = SFun.getChildGameObject(prefsMenu, "category_layout");
        engineLayout = SFun.getChildGameObject(prefsMenu, "engine_layout");
        stopLayout = SFun.getChildGameObject(prefsMenu, "stop_layout");
        brakeLayout = SFun.getChildGameObject(prefsMenu, "brake_layout");
        wagonLayout = SFun.getChildGameObject(prefsMenu, "wagon_layout");
        wagonLayoutScroll = SFun.getChildGameObject(prefsMenu, "wagon_layout_scroll");
    }

	void Start () {
        // Setup runs as a coroutine so that it can wait for the first frame before touching the
        // layout.
        StartCoroutine(waitStart());
	}


    /// <summary>
    /// After yield return null the rest runs on the next frame, when the UI layout has been sized,
    /// so rect sizes read below are real values.
    /// </summary>
    private IEnumerator waitStart() {
        //Без применения коуратины ломается функционал
        yield return null;

        // The share panel's height is passed to SetWidth, so the panel is sized from its own
        // height; ShareWait later captures this panel.
        GameObject share_inner = SFun.getChildGameObject(shareMenu, "share_inner");
        RectTransform r = share_inner.GetComponent<RectTransform>();
        r.SetWidth(r.rect.size.y);

        // Order matters: labels are filled while objects are still found by name, then showScreen
        // opens the start screen with firstStart still true.
        resetState();
        setSizes();
        setPrices();
        setText();
        showScreen(Enums.ScreenState.StartScreen);

        // Polling for a start advert begins after one second and is stopped by the first screen
        // change or button that stops WaitStartAdCor.
        WaitStartAdCor = WaitStartAd(1);
        StartCoroutine(WaitStartAdCor);
    }

        //сброс параметров при старте игры
    private void resetState() {
        
        //спрятать подсветку выборки составов
        for (int i = 1; i <= 3; i++) {
            // Hides the selection highlight for choose1_select to choose3_select.
            GameObject choose_ = SFun.getChildGameObject(chooseMenu, "choose" + i + "_select");
            choose_.SetActive(false);
        }
    }

    //установка размеров градиентов и фонов после загрузки
    private void setSizes() {

        // Sets the wagon scroll to its left end; 0 is the start of a horizontal ScrollRect.
        wagonLayoutScroll.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
    }

    //установка цен
    private void setPrices() {
        
        // Each shop price label takes the string for the current language index
        // LanguageController.langNum from its price array.
        GameObject engine_price = SFun.getChildGameObject(shopMenu, "engine_price");
        Text tt = engine_price.GetComponent<Text>();
        tt.text = LanguageController.priceEngineS[LanguageController.langNum];

        GameObject stop_price = SFun.getChildGameObject(shopMenu, "stop_price");
        tt = stop_price.GetComponent<Text>();
        tt.text = LanguageController.priceStopS[LanguageController.langNum];

        GameObject wagon_price = SFun.getChildGameObject(shopMenu, "wagon_price");
        tt = wagon_price.GetComponent<Text>();
        tt.text = LanguageController.priceWagonS[LanguageController.langNum];

        GameObject brake_price = SFun.getChildGameObject(shopMenu, "brake_price");
        tt = brake_price.GetComponent<Text>();
        tt.text = LanguageController.priceBrakeS[LanguageController.langNum];

        GameObject noads_price = SFun.getChildGameObject(shopMenu, "noads_price");
        tt = noads_price.GetComponent<Text>();
        tt.text = LanguageController.priceNoAdsS[LanguageController.langNum];

        GameObject money50_price = SFun.getChildGameObject(shopMenu, "money50_price");
        tt = money50_price.GetComponent<Text>();
        tt.text = LanguageController.price50kS[LanguageController.langNum];

        GameObject money250_price = SFun.getChildGameObject(shopMenu, "money250_price");
        tt = money250_price.GetComponent<Text>();
        tt.text = LanguageController.price250kS[LanguageController.langNum];

        GameObject money1000_price = SFun.getChildGameObject(shopMenu, "money1000_price");
        tt = money1000_price.GetComponent<Text>();
        tt.text = LanguageController.price1000kS[LanguageController.langNum];

        // Upgrade levels 2 to 4 of engine, stop and brake read price arrays at indexes 1 to 3, and
        // wagons 1 to 3 read indexes 0 to 2; for example i = 4 sets engine4_text to
        // pricesEngine[3] followed by " $", and the wagon branch is skipped.
        for (int i = 1; i <= 4; i++) {
            if (i > 1) {
                GameObject engine_text = SFun.getChildGameObject(prefsMenu, "engine" + i + "_text");
                tt = engine_text.GetComponent<Text>();
                // Buyer is found on this same GameObject, so ScreenController needs a Buyer
                // component beside it.
                tt.text = GetComponent<Buyer>().pricesEngine[i - 1] + " $";

                GameObject stop_text = SFun.getChildGameObject(prefsMenu, "stop" + i + "_text");
                tt = stop_text.GetComponent<Text>();
                tt.text = GetComponent<Buyer>().pricesStop[i - 1] + " $";

                GameObject brake_text = SFun.getChildGameObject(prefsMenu, "brake" + i + "_text");
                tt = brake_text.GetComponent<Text>();
                tt.text = GetComponent<Buyer>().pricesBrake[i - 1] + " $";
            }

            // There are only three wagon types, so i = 4 skips this branch.
            if (i < 4) {
                GameObject wagon_text = SFun.getChildGameObject(prefsMenu, "wagon" + i + "_text");
                tt = wagon_text.GetComponent<Text>();
                tt.text = GetComponent<Buyer>().pricesWagons[i - 1] + " $";
            }
        }
    }

    //установка языка
    private void setText() {

        // Every label below is filled from a LanguageController array at index langNum, so
        // changing the language needs setText to run again.
        GameObject adv_text = SFun.getChildGameObject(startScreen, "adv_text");
        Text tt = adv_text.GetComponent<Text>();
        tt.text = LanguageController.advS[LanguageController.langNum];

        GameObject social_add = SFun.getChildGameObject(startScreen, "social_add");
        tt = social_add.GetComponent<Text>();
        tt.text = LanguageController.socialS[LanguageController.langNum];

        GameObject category1_text = SFun.getChildGameObject(prefsMenu, "category1_text");
        tt = category1_text.GetComponent<Text>();
        tt.text = LanguageController.engineS[LanguageController.langNum];

        GameObject category2_text = SFun.getChildGameObject(prefsMenu, "category2_text");
        tt = category2_text.GetComponent<Text>();
        tt.text = LanguageController.stopS[LanguageController.langNum];

        GameObject category3_text = SFun.getChildGameObject(prefsMenu, "category3_text");
        tt = category3_text.GetComponent<Text>();
        tt.text = LanguageController.wagonS[LanguageController.langNum];

        GameObject category4_text = SFun.getChildGameObject(prefsMenu, "category4_text");
        tt = category4_text.GetComponent<Text>();
        tt.text = LanguageController.brakeS[LanguageController.langNum];


        // Engine, brake and stop cards share the same four level captions level1S to level4S.
        GameObject engine1_toptext = SFun.getChildGameObject(prefsMenu, "engine1_toptext");
        tt = engine1_toptext.GetComponent<Text>();
        tt.text = LanguageController.level1S[LanguageController.langNum];

        GameObject engine2_toptext = SFun.getChildGameObject(prefsMenu, "engine2_toptext");
        tt = engine2_toptext.GetComponent<Text>();
        tt.text = LanguageController.level2S[LanguageController.langNum];

        GameObject engine3_toptext = SFun.getChildGameObject(prefsMenu, "engine3_toptext");
        tt = engine3_toptext.GetComponent<Text>();
        tt.text = LanguageController.level3S[LanguageController.langNum];

        GameObject engine4_toptext = SFun.getChildGameObject(prefsMenu, "engine4_toptext");
        tt = engine4_toptext.GetComponent<Text>();
        tt.text = LanguageController.level4S[LanguageController.langNum];


        GameObject brake1_toptext = SFun.getChildGameObject(prefsMenu, "brake1_toptext");
        tt = brake1_toptext.GetComponent<Text>();
        tt.text = LanguageController.level1S[LanguageController.langNum];

        GameObject brake2_toptext = SFun.getChildGameObject(prefsMenu, "brake2_toptext");
        tt = brake2_toptext.GetComponent<Text>();
        tt.text = LanguageController.level2S[LanguageController.langNum];

        GameObject brake3_toptext = SFun.getChildGameObject(prefsMenu, "brake3_toptext");
        tt = brake3_toptext.GetComponent<Text>();
        tt.text = LanguageController.level3S[LanguageController.langNum];

        GameObject brake4_toptext = SFun.getChildGameObject(prefsMenu, "brake4_toptext");
        tt = brake4_toptext.GetComponent<Text>();
        tt.text = LanguageController.level4S[LanguageController.langNum];




        GameObject stop1_toptext = SFun.getChildGameObject(prefsMenu, "stop1_toptext");
        tt = stop1_toptext.GetComponent<Text>();
        tt.text = LanguageController.level1S[LanguageController.langNum];

        GameObject stop2_toptext = SFun.getChildGameObject(prefsMenu, "stop2_toptext");
        tt = stop2_toptext.GetComponent<Text>();
        tt.text = LanguageController.level2S[LanguageController.langNum];

        GameObject stop3_toptext = SFun.getChildGameObject(prefsMenu, "stop3_toptext");
        tt = stop3_toptext.GetComponent<Text>();
        tt.text = LanguageController.level3S[LanguageController.langNum];

        GameObject stop4_toptext = SFun.getChildGameObject(prefsMenu, "stop4_toptext");
        tt = stop4_toptext.GetComponent<Text>();
        tt.text = LanguageController.level4S[LanguageController.langNum];




        // Wagon cards use per-type captions instead of level captions.
        GameObject wagon1_toptext = SFun.getChildGameObject(prefsMenu, "wagon1_toptext");
        tt = wagon1_toptext.GetComponent<Text>();
        tt.text = LanguageController.wagonReserveS[LanguageController.langNum];

        GameObject wagon2_toptext = SFun.getChildGameObject(prefsMenu, "wagon2_toptext");
        tt = wagon2_toptext.GetComponent<Text>();
        tt.text = LanguageController.wagonCoupeS[LanguageController.langNum];

        GameObject wagon3_toptext = SFun.getChildGameObject(prefsMenu, "wagon3_toptext");
        tt = wagon3_toptext.GetComponent<Text>();
        tt.text = LanguageController.wagonSvS[LanguageController.langNum];


        GameObject shop_pack = SFun.getChildGameObject(shopMenu, "shop_pack");
        tt = shop_pack.GetComponent<Text>();
        tt.text = LanguageController.packetS[LanguageController.langNum];

        // The "text" child of passedStation gets the passed-station message.
        GameObject text = SFun.getChildGameObject(passedStation, "text");
        tt = text.GetComponent<Text>();
        tt.text = LanguageController.passedS[LanguageController.langNum];


    }

    //-----
    //отобразить выбранный экран, скрыть остальные
    static public List<Enums.ScreenState> screens = new List<Enums.ScreenState>(); 
    /// <summary>
    /// True only until the first showScreen call, so the first start screen shown at launch skips
    /// the "start" pref write and the hint counter.
    /// </summary>
    bool firstStart = true;
    /// <summary>
    /// Activates the objects for the requested screen, leaves the rest as they are except in the
    /// StartScreen case, and adds the screen to the screens history.
    /// </summary>
    public void showScreen(Enums.ScreenState currentScreen) {

        // Any screen change cancels the pending start-advert poll.
        if (WaitStartAdCor != null) {
            StopCoroutine(WaitStartAdCor);
        }
        
        switch (currentScreen) {
            
            case Enums.ScreenState.StartScreen:
            // Only the start screen clears the history, so the list always begins with the last
            // StartScreen opened.
            screens.Clear();
            //Вызов старт
            startScreen.SetActive(true);
            chooseMenu.SetActive(true);
            shareMenu.SetActive(false);
            missionMenu.SetActive(false);
            shopMenu.SetActive(false);
            boxWindow.SetActive(false);
            tutorialMenu.SetActive(false);

            // Re-enables tutor_back inside the tutorial menu even though the menu itself is hidden
            // just above.
            SFun.getChildGameObject(tutorialMenu, "tutor_back").SetActive(true);
            prefsMenu.SetActive(false);
            categoryLayout.SetActive(false);
            engineLayout.SetActive(false);
            stopLayout.SetActive(false);
            brakeLayout.SetActive(false);
            wagonLayout.SetActive(false);
            wagonLayoutScroll.SetActive(false);
            missionComplete.SetActive(false);
            missionNext.SetActive(false);
            // Skipped on the launch call; every later return to the start screen writes 0 to
            // "start" and counts the return.
            if (!firstStart) {
                PlayerPrefs.SetInt("start", 0);
                countShow++;
     
                // For example, the returns make countShow 1, 2, 3, 4, and the hint with tutorial
                // text index 10 is shown on the 2nd and 4th.
                if (countShow % 2 == 0) {
                    
                    GetComponent<TutorialController>().showTutor(11, TutorialController.tutorText[10], "rootstart", "free");
                    tutorialMenu.GetComponent<Button>().enabled = true;
                }
                
            }
            break;

        case Enums.ScreenState.ChooseScreen:
            startScreen.SetActive(false);

            //Показать экран выборки
            shopMenu.SetActive(false);
                
                
            // Opening the choose screen counts towards the advert counter in showAd.
            showAd();
            break;

        case Enums.ScreenState.GameScreen:
            //Вызов игры
            chooseMenu.SetActive(false);
            shopMenu.SetActive(false);
            showAd();

            break;


        case Enums.ScreenState.ShareMenu:
            //Менюшка
            shareMenu.SetActive(true);
            break;

        case Enums.ScreenState.Achievements:
            // Missions are checked before the list is shown, so the menu shows their updated
            // state.
            GetComponent<MissionController>().checkMission();
            startScreen.SetActive(false);
            missionMenu.SetActive(true);

            showAd();

            GameObject scroll = SFun.getChildGameObject(missionMenu, "scroll");
            // A vertical position of 1 scrolls the mission list to its top.
            scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
            break;

        case Enums.ScreenState.MissionComplete:
            missionComplete.SetActive(true);

            break;
        case Enums.ScreenState.MissionNext:
            missionNext.SetActive(true);
            break;

        case Enums.ScreenState.ShopMenu:
            startScreen.SetActive(false);

            shopMenu.SetActive(true);

            showAd();

            break;

        default:

            break;

        }
        // Appended after the switch, so closeShop can look at the entry before the last to find
        // the screen that opened the shop.
        screens.Add(currentScreen);
        firstStart = false;
    }

    void showAd() {
        // With countGames starting at 0, the 1st, 4th and 7th calls show an advert, because the
        // check runs before the increment.
        if (countGames % 3 == 0) {
            MainController.adMob.Show(0);
            Debug.Log("showAd");
        }
        countGames++;
    }

    public void Adv () {
        if (WaitStartAdCor != null) {
            StopCoroutine(WaitStartAdCor);
        }
        // Stops the start-advert poll first so that it cannot show a second advert after the
        // button's own action.
        Dordevel.DordevelAds.RunButtonAction();
    }


    //Экран шар 1
    public void Share(string save = "") {

        // The share panel is activated before the capture coroutine starts, so its labels are
        // filled in the same frame.
        shareMenu.SetActive(true);

        string passS = LanguageController.sharePassS[LanguageController.langNum];
        string kmS = LanguageController.shareKmS[LanguageController.langNum];

        GameObject countpasstravel_share = SFun.getChildGameObject(shareMenu, "countpasstravel_share");
        Text tt = countpasstravel_share.GetComponent<Text>();
        // Labels are localized prefixes followed by the stored totals; GetInt returns 0 when a key
        // was never saved.
        tt.text = passS + PlayerPrefs.GetInt("countpasstravel");

        GameObject countkm_share = SFun.getChildGameObject(shareMenu, "countkm_share");
        tt = countkm_share.GetComponent<Text>();
        tt.text = kmS + PlayerPrefs.GetInt("countkm");

        // The save argument is passed on; only the exact string "Save" chooses saving, and any
        // other value, including the default, shares.
        StartCoroutine(ShareWait(save));
    }

    IEnumerator ShareWait(string save) {
        // Waits for the end of the frame so that the share panel has been rendered before its
        // pixels are read.
        yield return new WaitForEndOfFrame();


        string url = "#examplestudio #exampleplay https://share.example/app";

        RectTransform rt = (RectTransform)SFun.getChildGameObject(shareMenu, "share_inner").transform;
        float shareWidth = rt.rect.width;
        float shareHeight = rt.rect.height;
        // RGB24 without mipmaps, sized to the panel rect with fractions cut off by the int casts.
        Texture2D tex = new Texture2D((int)shareWidth, (int)shareHeight, TextureFormat.RGB24, false);
        // The read area is centered on the panel's transform position; for example a 600 by 600
        // panel at (540, 960) reads the rectangle starting at (240, 660).
        Rect r = new Rect(SFun.getChildGameObject(shareMenu, "share_inner").transform.position.x - shareWidth / 2, SFun.getChildGameObject(shareMenu, "share_inner").transform.position.y - shareHeight / 2, (int)shareWidth, (int)shareHeight);
        tex.ReadPixels(r, 0, 0);
        tex.Apply();
        // The name comes from elapsed game time in milliseconds with the dot removed; for example
        // Time.time 12.3456 gives 12345.6 and so "img_123456".
        string filename = "img_" + (Time.time * 1000).ToString().Replace(".", string.Empty);


        // Save writes the image and shows a toast; otherwise the image goes to the Share component
        // with the localized text and the link appended after a space.
        if (save.Equals("Save")) {
            //Создание файла
            SFun.SaveTextureToFile(tex, filename);

            //Показать сообщение
            GetComponent<AndroidExtras>().showToast(LanguageController.saveS[LanguageController.langNum]);
        }
        else {
            string sharetext = LanguageController.shareS[LanguageController.langNum] + " " + url;
            GetComponent<Share>().OnShareTextWithImage(sharetext, tex, filename);
        }


        //Начинаем миссию
        GetComponent<MissionController>().startMission(11, 1);
    }

    public void ShareClose() {
        shareMenu.SetActive(false);
    }


    /// <summary>
    /// Shows the Yes, No, Close and advert buttons as the arguments say.
    /// </summary>
    public void showBox(string text, bool yesButton, bool noButton, bool closeButton, bool advButton = false) {
        // Callers set showBoxState before calling this, because the box's buttons act on that
        // state and not on the message text.
        boxWindow.SetActive(true);

        if (yesButton) {
            windowYesButton.SetActive(true);
        }
        else {
            windowYesButton.SetActive(false);
        }

        if (advButton) {
            windowAdvButton.SetActive(true);
            // The Yes button's sprite follows advButton, so a box with the advert button shows the
            // shop sprite on Yes.
            windowYesButton.GetComponent<Image>().sprite = shopButton;
        }
        else {
            windowAdvButton.SetActive(false);
            windowYesButton.GetComponent<Image>().sprite = okButton;
        }


        // No and Close are set straight from their flags, unlike Yes and advert, which also change
        // the sprite.
        windowNoButton.SetActive(noButton);
        windowCloseButton.SetActive(closeButton);


        windowText.text = text;
    }

    /// <summary>
    /// Static state read by showBoxYes, showAdv, closeBox and closeBoxOk; it is None when no action
    /// is pending.
    /// </summary>
    public static Enums.ShowBox showBoxState = Enums.ShowBox.None;
    /// <summary>
    /// Hides the box, then runs the action for showBoxState; states with no case, such as
    /// ShowMission, only hide the box.
    /// </summary>
    public void showBoxYes() {
		boxWindow.SetActive(false);

        switch (showBoxState) {
            
            case Enums.ShowBox.GetMoney:
                // videoType is set before WatchVideo so that the video result is credited as
                // money; the Choose case does the same with Enums.VideoType.Choose.
                MainController.videoType = Enums.VideoType.ShowMoney;
                GetComponent<MainController>().ads.GetComponent<ShowUnityAd>().WatchVideo();
            break;

            case Enums.ShowBox.BuyTrain: {
                // Category 4 is the train purchase; the same index is passed to GetPrice for the
                // analytics price.
                Enums.BuyState ss = GetComponent<Buyer>().buyObject(4);
                if (ss == Enums.BuyState.Buy) {
                    //сохраняем данные в префы

                    if(!GetComponent<MainController>().moneyS.isPlaying)
                        GetComponent<MainController>().moneyS.Play();
                    // A successful purchase stores 1 under "choose3" before openChoose, so
                    // openChoose can read the unlocked choice.
                    PlayerPrefs.SetInt("choose3", 1);
                    GetComponent<MainController>().openChoose();

                    //logEvent
                    Amplitude.Instance.logEvent("INNER_BUY.Completed",
                    new Dictionary<string, object>()
                    {
                    { "Target", showBoxState.ToString() },
                    { "Price", GetComponent<Buyer>().GetPrice(4) }
                });
                }
                else if (ss == Enums.BuyState.Nomoney) {

                    // On too little money the state is changed to NoMoney and the box is shown
                    // again with Yes, No and the advert button; boxLastTarget keeps the name of
                    // the refused purchase.
                    string text = LanguageController.noMoneyS[LanguageController.langNum];
                    boxLastTarget = showBoxState.ToString();
                    showBoxState = Enums.ShowBox.NoMoney;
                    showBox(text, true, true, false, true);
                }
                } break;

            case Enums.ShowBox.ChooseTrain:
                MainController.videoType = Enums.VideoType.Choose;
                GetComponent<MainController>().ads.GetComponent<ShowUnityAd>().WatchVideo();
            break;

            
            // Yes on the no-money box clears the state and opens the shop.
            case Enums.ShowBox.NoMoney:

            closeBoxOk();
            showScreen(Enums.ScreenState.ShopMenu);
            break;

            case Enums.ShowBox.BuyEngine: {
                // Engine purchase uses category 0 and the item index held in Buyer.buyedNum, which
                // the caller sets before opening the box.
                Enums.BuyState ss = GetComponent<Buyer>().buyObject(0, Buyer.buyedNum);
                switch (ss) {
                    case Enums.BuyState.Buy:
                            // The bought engine becomes the current one and the train prefs are
                            // saved at once.
                            GetComponent<MainController>().currentPrefs.currentEngine = Buyer.buyedNum;
                            GetComponent<MainController>().saveTrainPrefs();
                            //music
                            if(!GetComponent<MainController>().moneyS.isPlaying)
                                GetComponent<MainController>().moneyS.Play();

                            //logEvent
                            Amplitude.Instance.logEvent("INNER_BUY.Completed",
                                new Dictionary<string, object>() {
                                        { "Target", showBoxState.ToString() },
                                        { "Price", GetComponent<Buyer>().GetPrice(0, Buyer.buyedNum) }
                            });

                    break;

                    case Enums.BuyState.Nomoney:

                        string text = LanguageController.noMoneyS[LanguageController.langNum];
                        boxLastTarget = showBoxState.ToString();
                        showBoxState = Enums.ShowBox.NoMoney;
                        showBox(text, true, true, false, true);
                        break;
                }
                // After a refused purchase the state is NoMoney, so the reshown box is left open;
                // otherwise the state is reset to None, and the analytics Target above has already
                // been read as the purchase state name, for example "BuyEngine".
                if (showBoxState != Enums.ShowBox.NoMoney)
                    closeBoxOk();
                // checkPrefs runs whether the purchase succeeded or not, so the settings cards are
                // refreshed either way.
                GetComponent<Buyer>().checkPrefs();
                } break;


            case Enums.ShowBox.BuyStop: {
                // Stop purchase follows the same flow as the engine one with category 1 and
                // currentStop.
                Enums.BuyState ss = GetComponent<Buyer>().buyObject(1, Buyer.buyedNum);
                switch (ss) {
                    case Enums.BuyState.Buy:
                            GetComponent<MainController>().currentPrefs.currentStop = Buyer.buyedNum;
                            GetComponent<MainController>().saveTrainPrefs();
                            //music
                            if(!GetComponent<MainController>().moneyS.isPlaying)
                                GetComponent<MainController>().moneyS.Play();

                            //logEvent
                            Amplitude.Instance.logEvent("INNER_BUY.Completed",
                                new Dictionary<string, object>() {
                                        { "Target", showBoxState.ToString() },
                                        { "Price", GetComponent<Buyer>().GetPrice(1, Buyer.buyedNum) }
                            });

                    break;

                    case Enums.BuyState.Nomoney:

                        string text = LanguageController.noMoneyS[LanguageController.langNum];
                        boxLastTarget = showBoxState.ToString();
                        showBoxState = Enums.ShowBox.NoMoney;
                        showBox(text, true, true, false, true);

                        break;
                }
                if (showBoxState != Enums.ShowBox.NoMoney)
                    closeBoxOk();
                GetComponent<Buyer>().checkPrefs();
                } break;

            case Enums.ShowBox.BuyWagon: {
                // Wagon purchase uses category 2; unlike engines and brakes it adds a wagon to a
                // count instead of choosing a current item.
                Enums.BuyState ss = GetComponent<Buyer>().buyObject(2, Buyer.buyedNum);
                switch (ss) {
                    case Enums.BuyState.Buy:
                        // Buying the wagon at index 1 also starts mission 6.
                        if (Buyer.buyedNum == 1) GetComponent<MissionController>().startMission(6, 1);

                        // Index 0 adds a wagonReserve, 1 a wagonCoupe and 2 a wagonSV.
                        if (Buyer.buyedNum == 0) GetComponent<MainController>().currentPrefs.wagonReserve++;
                        else if (Buyer.buyedNum == 1) GetComponent<MainController>().currentPrefs.wagonCoupe++;
                        else if (Buyer.buyedNum == 2) GetComponent<MainController>().currentPrefs.wagonSV++;

                        GetComponent<MainController>().saveTrainPrefs();
                        //added wagons achv
                        int addedWagons = GetComponent<MainController>().currentPrefs.wagonReserve + GetComponent<MainController>().currentPrefs.wagonCoupe + GetComponent<MainController>().currentPrefs.wagonSV - 4;
                        // The sum of the three wagon counts minus 4 is passed to mission 15; for
                        // example counts 3, 1 and 1 give 5 - 4 = 1.
                        GetComponent<MissionController>().startMission(15, addedWagons);

                        //music
                        if (!GetComponent<MainController>().moneyS.isPlaying)
                            GetComponent<MainController>().moneyS.Play();
                        
                        //logEvent
                        Amplitude.Instance.logEvent("INNER_BUY.Completed",
                        new Dictionary<string, object>()
                        {
                            { "Target", showBoxState.ToString() },
                            { "Price", GetComponent<Buyer>().GetPrice(2, Buyer.buyedNum) }
                        });
                    break;

                    case Enums.BuyState.Nomoney:
                        string text = LanguageController.noMoneyS[LanguageController.langNum];
                        boxLastTarget = showBoxState.ToString();
                        showBoxState = Enums.ShowBox.NoMoney;
                        showBox(text, true, true, false, true);
                        break;
                }
                if (showBoxState != Enums.ShowBox.NoMoney)
                    closeBoxOk();
                GetComponent<Buyer>().checkPrefs();
                } break;

            case Enums.ShowBox.BuyBrake: {
                // Brake purchase follows the engine flow with category 3 and currentBrake.
                Enums.BuyState ss = GetComponent<Buyer>().buyObject(3, Buyer.buyedNum);
                switch (ss) {
                    case Enums.BuyState.Buy:

                        GetComponent<MainController>().currentPrefs.currentBrake = Buyer.buyedNum;
                        GetComponent<MainController>().saveTrainPrefs();
                        //music
                        if (!GetComponent<MainController>().moneyS.isPlaying)
                            GetComponent<MainController>().moneyS.Play();

                        //logEvent
                        Amplitude.Instance.logEvent("INNER_BUY.Completed",
                        new Dictionary<string, object>()
                        {
                            { "Target", showBoxState.ToString() },
                            { "Price", GetComponent<Buyer>().GetPrice(3, Buyer.buyedNum) }
                        });
                    break;

                    case Enums.BuyState.Nomoney:

                        string text = LanguageController.noMoneyS[LanguageController.langNum];
                        boxLastTarget = showBoxState.ToString();
                        showBoxState = Enums.ShowBox.NoMoney;
                        showBox(text, true, true, false, true);
                        break;
                }
                if (showBoxState != Enums.ShowBox.NoMoney)
                    closeBoxOk();
                GetComponent<Buyer>().checkPrefs();
                } break;

            // Selling closes the box first, so showBoxState is None for everything after it.
            case Enums.ShowBox.SellWagon: {

                //продажа вагона
                closeBoxOk();
                // Here index 1 removes a wagonReserve, 2 a wagonCoupe and 3 a wagonSV; other
                // values change no count but still pay out below.
                switch (Buyer.buyedNum) {
                    case 1:
                        GetComponent<MainController>().currentPrefs.wagonReserve--;
                        break;
                    case 2:
                        GetComponent<MainController>().currentPrefs.wagonCoupe--;
                        break;
                    case 3:
                        GetComponent<MainController>().currentPrefs.wagonSV--;
                        break;
                }
                GetComponent<MainController>().saveTrainPrefs();
                // The payout is Buyer.addMoney added to the stored "allmoney" total, which is
                // read, increased and written back.
                int moneys = PlayerPrefs.GetInt("allmoney");
                moneys += Buyer.addMoney;
                PlayerPrefs.SetInt("allmoney", moneys);

                //Контроль достижения
                GetComponent<MissionController>().startMission(9, moneys);
                // The new total is passed to missions 9, 13, 17 and 20 together.
                GetComponent<MissionController>().startMission(13, moneys);
                GetComponent<MissionController>().startMission(17, moneys);
                GetComponent<MissionController>().startMission(20, moneys);
                
                GetComponent<Buyer>().checkPrefs();

                //music
                if (!GetComponent<MainController>().moneyS.isPlaying)
                    GetComponent<MainController>().moneyS.Play();
                } break;


            default:
                
                break;
        }
    }

    /// <summary>
    /// The advert button only acts for the NoMoney box, where it plays a video credited as money;
    /// for other states it just hides the box.
    /// </summary>
    public void showAdv() {
        boxWindow.SetActive(false);

        if (showBoxState == Enums.ShowBox.NoMoney) {
            MainController.videoType = Enums.VideoType.ShowMoney;
            GetComponent<MainController>().ads.GetComponent<ShowUnityAd>().WatchVideo();
        }
    }

    /// <summary>
    /// Closing a ShowMission box restarts the train, which stays stopped while the mission box is
    /// open; the state is then reset to None.
    /// </summary>
    public void closeBox() {
        boxWindow.SetActive(false);
        if (showBoxState == Enums.ShowBox.ShowMission) {
            GetComponent<MainController>().startTrainMotion();
        }
        showBoxState = Enums.ShowBox.None;

    }

    /// <summary>
    /// Does the same steps as closeBox; the purchase cases call this one after a successful or sold
    /// item.
    /// </summary>
    public void closeBoxOk() {
        boxWindow.SetActive(false);
        if (showBoxState == Enums.ShowBox.ShowMission) {
            GetComponent<MainController>().startTrainMotion();
        }
        showBoxState = Enums.ShowBox.None;

    }

    //Закрыть окно призов
    public void closeShop() {
        // Returns to the screen before the shop: with history StartScreen, ShopMenu it opens the
        // start screen; with StartScreen, ChooseScreen, ShopMenu it opens ChooseScreen; any other
        // history opens GameScreen.
        Debug.Log(screens.Count + (screens.Count > 1 ? " " + screens[screens.Count - 2] : string.Empty));
        if (screens.Count > 1 && screens[screens.Count - 2] == Enums.ScreenState.StartScreen)
        {
            showScreen(Enums.ScreenState.StartScreen);
        }
        else {
            if (screens.Count > 1 && screens[screens.Count - 2] == Enums.ScreenState.ChooseScreen) {
                showScreen(screens[screens.Count - 2]);
            }
            else {
                showScreen(Enums.ScreenState.GameScreen);
            }
        }
    }

    /// <summary>
    /// Opens the store page through Application.OpenURL.
    /// </summary>
    public void More() {
        Application.OpenURL("market://search?q=pub:ExampleStudio");
    }

    /// <summary>
    /// Stops the start-advert poll, then opens the page matching the code "VK" or "IN"; any other
    /// code opens nothing.
    /// </summary>
    public void StartSocial (string sc) {

        if (WaitStartAdCor != null) {
            StopCoroutine(WaitStartAdCor);
        }

        switch (sc) {
            case "VK":
                Application.OpenURL("https://vk.com/examplestudio");
            break;

            case "IN":
                Application.OpenURL("https://www.instagram.com/examplestudio/");
            break;

            case "FB":
            
            break;
        }
    }


    //показать магазин
    public void showShop() {
        showScreen(Enums.ScreenState.ShopMenu);
    }

    //показать миссии
    public void showMissions() {
        showScreen(Enums.ScreenState.Achievements);
    }

    //-----
    //Старт игры
    public void StartGame() {
        //выбор состава!    
            
        GetComponent<MainController>().Reset();
        // MainController is reset before the choose screen opens, and opening it counts towards
        // showAd.
        showScreen(Enums.ScreenState.ChooseScreen);
    }
    
    //кнопка назад игры
    public void Back() {

        // A hidden choose menu means a run is under way, so the run's totals are logged and 1 is
        // stored under "start" before the return.
        if (!chooseMenu.activeSelf) {
            Amplitude.Instance.logEvent("End train.Pressed",
            new Dictionary<string, object>()
            {
                { "Money",      PlayerPrefs.GetInt("allmoney")   },
                { "Km",         MainController.GetInstance().currentKm   },
                { "Stop stations",    GetComponent<MainController>().currentStationStop   },
                { "Passed stations",  GetComponent<MainController>().passedStationCount   }
            });

            // showScreen for the start screen later in this method writes to the same "start" key
            // when it is not the first start.
            PlayerPrefs.SetInt("start", 1);
        }

        // When ads are enabled and an advert is ready, it is shown before the reset and the return
        // to the start screen.
        if (MainController.adMob.isEnabled) {  
            
            if (Dordevel.DordevelAds.isAdReady) {
                Dordevel.DordevelAds.ShowAd();
                GetComponent<MainController>().Reset();
                showScreen(Enums.ScreenState.StartScreen);
            }
            else {
                GetComponent<MainController>().Reset();
                showScreen(Enums.ScreenState.StartScreen);
                // When no full-screen advert is ready, showAd may show one from the shared counter
                // after the start screen is opened.
                showAd();
            }
        }
        else {
            GetComponent<MainController>().Reset();
            showScreen(Enums.ScreenState.StartScreen); 
        }


        
    }

    /// <summary>
    /// Polls every half second until an advert is ready, then shows it once if ads are enabled.
    /// showScreen, Adv and StartSocial stop this chain by stopping the coroutine stored in
    /// WaitStartAdCor.
    /// </summary>
    public IEnumerator WaitStartAd(float time) {
        // Waits the given delay, 1 second on the first call and 0.5 seconds on each retry.
        yield return new WaitForSeconds(time);
        if (Dordevel.DordevelAds.isAdReady) {
            if (MainController.adMob.isEnabled) {
                Dordevel.DordevelAds.ShowAd();
            }

            if (WaitStartAdCor != null) {
                StopCoroutine(WaitStartAdCor);
            }
        }
        else {
            // Each retry replaces WaitStartAdCor so that StopCoroutine elsewhere always targets
            // the latest pending wait.
            WaitStartAdCor = WaitStartAd(0.5f);
            StartCoroutine(WaitStartAdCor);
        }
    }

    /// <summary>
    /// Holds the showBoxState name of the last purchase refused for lack of money.
    /// </summary>
    string boxLastTarget = string.Empty;

    static int shareCount = 0;

    static int showCategoryCount = 0;
    //Показать внутреннюю менюшку
    public void showCategory(int cat) {

		// While a tutorial step is active the settings menu ignores every category change.
		if (TutorialController.currentTutorB)
			return;

        // The four item layouts are hidden before every case so only the chosen one is shown
        // afterwards.
        engineLayout.SetActive(false);
        stopLayout.SetActive(false);
        brakeLayout.SetActive(false);
        wagonLayoutScroll.SetActive(false);
        // checkPrefs runs before the layout is shown so that its cards reflect current purchases.
        GetComponent<Buyer>().checkPrefs();

        switch (cat) {
            case 1:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(false);
                engineLayout.SetActive(true);
                wagonLayout.SetActive(false);
                GetComponent<MainController>().stopTrainMotion();
                break;
            case 2:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(false);
                stopLayout.SetActive(true);
                wagonLayout.SetActive(false);
                GetComponent<MainController>().stopTrainMotion();
                break;
            case 3:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(false);
                wagonLayoutScroll.SetActive(true);
                wagonLayout.SetActive(false);
                GetComponent<MainController>().stopTrainMotion();
                break;
            case 4:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(false);
                brakeLayout.SetActive(true);
                wagonLayout.SetActive(false);
                GetComponent<MainController>().stopTrainMotion();
                break;
            case 5:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(false);
                wagonLayout.SetActive(true);
                GetComponent<MainController>().stopTrainMotion();
                break;

            case 10:
                prefsMenu.SetActive(true);
                categoryLayout.SetActive(true);
                wagonLayout.SetActive(false);
                GetComponent<MainController>().stopTrainMotion();
                // When the "tutor9" pref is 0, opening the category list closes the current
                // tutorial step.
                if (PlayerPrefs.GetInt("tutor9") == 0) {
                    GetComponent<TutorialController>().closeTutor();
                }
                    break;

            // Back button: from the wagon buy layout it returns to the wagon scroll (3), from an
            // item layout to the category list (10), and from the category list it closes the menu
            // (0).
            case 100:
                if (wagonLayout.activeSelf) {
                    showCategory(3);
                }
                else {
                    if (!categoryLayout.activeSelf)
                        showCategory(10);
                    else
                        showCategory(0);
                }
                break;

            case 0:
                prefsMenu.SetActive(false);
                GetComponent<MainController>().startTrainMotion();
                // When "tutor10" is 0, closing the menu logs tutorial completion with the real
                // time since startup and points the next hint at two mission labels.
                if (PlayerPrefs.GetInt("tutor10") == 0) {
                    //logEvent
                    Amplitude.Instance.logEvent("Tutorial completed",
                    new Dictionary<string, object>()
                    {
                        { "TimeSpent", Time.realtimeSinceStartup }
                    });

                    // showTutor is called twice with the same step and text but different target
                    // objects.
                    GetComponent<TutorialController>().showTutor(10, TutorialController.tutorText[9], "rootgame", "mission_text");
                    GetComponent<TutorialController>().showTutor(10, TutorialController.tutorText[9], "rootgame", "mission_text_current");
                    tutorialMenu.GetComponent<Button>().enabled = true;
                }
                break;
        }
    }

    public void showMission() {
        // The mission number is taken from the clicked button's name, so this must be called from
        // a UI click with a selected object.
        string objName = EventSystem.current.currentSelectedGameObject.name;
        // All non-digits are removed and the rest parsed; for example "mission12" gives 12, which
        // reads index 11 of the mission arrays.
        int num = Int32.Parse(System.Text.RegularExpressions.Regex.Replace(objName, "[^0-9]", ""));
        if (objName.Contains("mission")) {
            showBox(MissionController.missionNumArray[num - 1] + "\n" + MissionController.missionArray[num - 1] + ".", false, false, true);
        }
    }

}
