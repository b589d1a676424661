/*
 * Base class for the game tests: its constructor rebuilds the game and captures console output,
 * and its helpers run commands and read scene objects by name.
 */
using System;
using System.IO;
using Dordevel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, fresh PlayerPrefs and the scripts' static state reset, and
// plays the game through the example's own scene and commands.
public class GameTest {
    protected StringWriter output = new StringWriter();
    protected ScreenController screen;
    protected MainController main;

    public GameTest() {
        Engine.Forget();
        PlayerPrefs.DeleteAll();
        ScreenController.screens.Clear();
        ScreenController.showBoxState = Enums.ShowBox.None;
        MainController.videoType = Enums.VideoType.None;
        TutorialController.currentTutorB = false;
        DordevelAds.isAdReady = false;
        // Commands report links, adverts, toasts and analytics by printing, which the tests then
        // search in output.
        Console.SetOut(output);
        Program.buildScene();
        screen = Program.game.GetComponent<ScreenController>();
        main = Program.game.GetComponent<MainController>();
    }

    protected void run(params string[] commands) {
        foreach (string command in commands) {
            Program.runCommand(command);
        }
    }

    protected static bool active(string name) {
        return Program.find(name).activeSelf;
    }

    protected static string text(string name) {
        return Program.find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Reads the saved balance, which is 0 when the key is unset.
    /// </summary>
    protected static int money {
        get { return PlayerPrefs.GetInt("allmoney"); }
    }
}
