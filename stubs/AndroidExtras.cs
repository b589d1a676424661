// Stand-in for the phone's toasts: prints the text.
using System;
using UnityEngine;

public class AndroidExtras : MonoBehaviour {

    public void showToast(string text) {
        Console.WriteLine("toast: " + text);
    }
}
