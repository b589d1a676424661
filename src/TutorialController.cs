/*
 * showTutor opens the tutorial overlay with a text, shows one highlight and records it together
 * with the hint's number. closeTutor hides the overlay and every highlight recorded since the last
 * close, and stores "tutorN" = 1 only while a hint is open. Two shows before one close leave both
 * highlights recorded but mark only the later number as seen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// Tutorial hints: the overlay with a text and highlights; "tutorN" is set once hint N is closed.
public class TutorialController : MonoBehaviour {

    public static string[] tutorText = {
        "Tap Start to begin",
        "Choose a train",
        "Close the box to set off",
        "Hold to speed up",
        "Brake before the station",
        "Stop at the platform",
        "Open the doors",
        "Close the doors and go on",
        "Open the upgrades menu",
        "Your mission is shown here",
        "Tap here for free money",
    };
    // a hint is open
    public static bool currentTutorB;

    int currentNum;
    List<GameObject> highlights = new List<GameObject>();

    public void showTutor(int num, string text, string root, string target) {
        GameObject tutorialMenu = GetComponent<ScreenController>().tutorialMenu;
        tutorialMenu.SetActive(true);
        SFun.getChildGameObject(tutorialMenu, "tutor_text").GetComponent<Text>().text = text;

        // The target is searched only under the first object named root, e.g. root rootgame and
        // target mission_text. A missing name gives null, and SetActive then throws
        // NullReferenceException.
        GameObject highlight = SFun.getChildGameObject(SFun.getChildGameObject(tutorialMenu, root), target);
        highlight.SetActive(true);
        highlights.Add(highlight);

        currentNum = num;
        currentTutorB = true;
    }

    // Also the overlay's button.
    public void closeTutor() {
        GetComponent<ScreenController>().tutorialMenu.SetActive(false);
        highlights.ForEach(h => h.SetActive(false));
        highlights.Clear();

        // Closing again, or closing with no hint shown, stores nothing.
        if (currentTutorB) {
            PlayerPrefs.SetInt("tutor" + currentNum, 1);
            currentTutorB = false;
        }
    }
}
