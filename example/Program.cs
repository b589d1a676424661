// Does the host's part that Unity plays for the game: builds the scene, runs the frames and turns
// typed commands into button presses. One command a line:
//   Method [argument]  presses the button whose handler is Method
//   press NAME         makes the object NAME the pressed button for the commands after it
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Program {

    /// <summary>
    /// Seconds added to Time.time by each frame, so a coroutine waiting on WaitForSeconds(1)
    /// resumes after about ten non-empty commands.
    /// </summary>
    const float frameTime = 0.1f;
    /// <summary>
    /// Each name must be a public field of ScreenController, because buildScene and printScreen
    /// reach the panel by reflection on that name. This order is the order in which printScreen
    /// lists the active panels.
    /// </summary>
    static string[] panels = { "startScreen", "chooseMenu", "gameScreen", "gameMenu", "shareMenu", "tutorialMenu", "missionComplete",
        "missionMenu", "missionNext", "boxWindow", "shopMenu", "prefsMenu", "passedStation" };
    /// <summary>
    /// Root of every panel and child. find searches only below it, so game and ads, which have no
    /// parent, are never found.
    /// </summary>
    static GameObject canvas;
    public static GameObject game;

    /// <summary>
    /// Prints the screen once, then runs each input line and prints again, until input ends.
    /// </summary>
    public static void Main() {
        buildScene();
        printScreen();
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) {
            runCommand(line);
            printScreen();
        }
    }

    // The scene: the game's object, the panels and the children that the scripts look up by name.
    // Runs the first two frames, as the scripts start over them.
    public static void buildScene() {
        canvas = new GameObject("canvas");
        // runCommand hands a method name to the first of these components that has it, so this
        // order decides which one handles a name found on two of them. Their Awake and Start also
        // run in this order in the first frame.
        game = new GameObject("game", typeof(ScreenController), typeof(MainController), typeof(Buyer), typeof(MissionController),
            typeof(TutorialController), typeof(AndroidExtras), typeof(Share));
        ScreenController screen = game.GetComponent<ScreenController>();
        foreach (string panel in panels) {
            // Each panel object is put into the ScreenController field of the same name.
            typeof(ScreenController).GetField(panel).SetValue(screen, add(canvas, panel));
        }
        screen.okButton = new Sprite();
        screen.shopButton = new Sprite();
        MainController main = game.GetComponent<MainController>();
        main.ads = new GameObject("ads", typeof(ShowUnityAd));
        main.moneyS = new GameObject("moneyS", typeof(AudioSource)).GetComponent<AudioSource>();

        texts(screen.startScreen, "adv_text", "social_add");
        for (int i = 1; i <= 3; i++) {
            // chooseTrain shows only the _select marker of the chosen train.
            add(screen.chooseMenu, "choose" + i + "_select");
        }
        // Only trains 2 and 3 have a lock, which openChoose shows while PlayerPrefs choose2 or
        // choose3 is 0.
        add(screen.chooseMenu, "choose2_lock");
        add(screen.chooseMenu, "choose3_lock");

        // Passing RectTransform makes it the object's transform, which the cast below needs.
        GameObject shareInner = add(screen.shareMenu, "share_inner", typeof(RectTransform));
        ((RectTransform)shareInner.transform).sizeDelta = new Vector2(720, 640);
        texts(shareInner, "countpasstravel_share", "countkm_share");

        screen.tutorialMenu.AddComponent<Button>();
        add(screen.tutorialMenu, "tutor_back");
        texts(screen.tutorialMenu, "tutor_text");
        // Highlights start hidden. showTutor finds one by root and target name, such as rootstart
        // and free, and shows it.
        add(add(screen.tutorialMenu, "rootstart"), "free").SetActive(false);
        GameObject rootgame = add(screen.tutorialMenu, "rootgame");
        add(rootgame, "mission_text").SetActive(false);
        add(rootgame, "mission_text_current").SetActive(false);

        texts(screen.missionComplete, "text");
        add(screen.missionMenu, "scroll", typeof(ScrollRect));
        // mission1 to mission20, each with a _done marker that checkMission toggles.
        for (int i = 1; i <= 20; i++) {
            add(add(screen.missionMenu, "mission" + i), "mission" + i + "_done");
        }

        // The box's four buttons, which printScreen lists in this order while they are active.
        add(screen.boxWindow, "yes", typeof(Image));
        add(screen.boxWindow, "no");
        add(screen.boxWindow, "adv");
        add(screen.boxWindow, "close");
        texts(screen.boxWindow, "windowtext");

        texts(screen.shopMenu, "engine_price", "stop_price", "wagon_price", "brake_price", "noads_price", "money50_price",
            "money250_price", "money1000_price", "shop_pack");

        texts(screen.prefsMenu, "money_text");
        GameObject categories = add(screen.prefsMenu, "category_layout");
        for (int i = 1; i <= 4; i++) {
            texts(categories, "category" + i + "_text");
        }
        // Each upgrade has levels 1 to 4 with a _select marker that checkPrefs shows for the
        // current level; level 1 has no _text.
        foreach (string item in new[] { "engine", "stop", "brake" }) {
            GameObject layout = add(screen.prefsMenu, item + "_layout");
            for (int i = 1; i <= 4; i++) {
                GameObject level = add(layout, item + i);
                texts(level, item + i + "_toptext");
                add(level, item + i + "_select");
                if (i > 1)
                    texts(level, item + i + "_text");
            }
        }
        // Buyer.showBuy reads the digits of the pressed name: wagon2 asks to buy a coupe for 1500
        // $, and sell2 offers 750 $ for a coupe if the train has one.
        GameObject wagonScroll = add(screen.prefsMenu, "wagon_layout_scroll", typeof(ScrollRect));
        GameObject wagonLayout = add(screen.prefsMenu, "wagon_layout");
        for (int i = 1; i <= 3; i++) {
            texts(add(wagonScroll, "wagon" + i), "wagon" + i + "_toptext", "wagon" + i + "_text");
            add(wagonLayout, "sell" + i);
            texts(wagonLayout, "wagon" + i + "_count");
        }

        // shown by the ride, which is not part of these scripts
        texts(screen.passedStation, "text");
        screen.passedStation.SetActive(false);

        // Components wait for a frame to get Awake and Start, so these frames come after every
        // field and child is set. The first frame runs Awake, Start and Update;
        // MainController.Start, for example, needs choose2_lock. The second frame resumes
        // coroutines that yielded null in Start.
        Engine.Frame(frameTime);
        Engine.Frame(frameTime);
    }

    /// <summary>
    /// Creates a child with the given components under parent and returns it, so calls can nest.
    /// </summary>
    static GameObject add(GameObject parent, string name, params Type[] components) {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void texts(GameObject parent, params string[] names) {
        foreach (string name in names) {
            add(parent, name, typeof(Text));
        }
    }

    // The object of that name in the scene.
    public static GameObject find(string name) {
        // Searches depth first among all descendants, hidden ones included, and the first match
        // wins; an unknown name gives null.
        return SFun.getChildGameObject(canvas, name);
    }

    // Runs one command, then a frame.
    public static void runCommand(string line) {
        // Splits the line into the command and at most one argument, which keeps any later spaces:
        // "chooseTrain 2" gives chooseTrain and 2.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Selects the named object as the pressed button for later handlers such as Buyer.showBuy.
        // A bare press with no name is looked up as a method instead.
        if (words[0] == "press" && words.Length == 2) {
            EventSystem.current.currentSelectedGameObject = find(words[1]);
        }
        else {
            // Searches only game's components, by public method name.
            MonoBehaviour target = game.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(words[0]) != null);
            if (target == null) {
                Console.WriteLine("no such button: " + words[0]);
                return;
            }
            MethodInfo method = target.GetType().GetMethod(words[0]);
            // Every parameter gets the one argument converted to its type, or its default value
            // when there is no argument: chooseTrain 2 calls chooseTrain(2).
            object[] args = method.GetParameters()
                .Select(p => words.Length > 1 ? Convert.ChangeType(words[1], p.ParameterType) : p.DefaultValue).ToArray();
            method.Invoke(target, args);
        }
        // The frame lets Update react to the command before the screen is printed, for example by
        // paying a watched video's reward. An empty line runs no frame.
        Engine.Frame(frameTime);
    }

    // The active panels, the box while it is open, and the balance.
    static void printScreen() {
        ScreenController screen = game.GetComponent<ScreenController>();
        // Lists the active panels in the order of panels, then the balance, which is 0 when
        // allmoney was never set.
        Console.WriteLine("screen: " + string.Join(" ", panels.Where(p => ((GameObject)typeof(ScreenController).GetField(p).GetValue(screen)).activeSelf))
            + " | money: " + PlayerPrefs.GetInt("allmoney"));
        if (screen.boxWindow.activeSelf) {
            string[] buttons = { "yes", "no", "adv", "close" };
            // Line breaks in the box text become " - " so the box prints on one line.
            Console.WriteLine("box: " + ScreenController.windowText.text.Replace("\n", " - ") + " | buttons: "
                + string.Join(" ", buttons.Where(b => SFun.getChildGameObject(screen.boxWindow, b).activeSelf)));
        }
    }
}
