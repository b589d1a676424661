// Stand-in for the phone's share sheet: prints what would be shared.
using System;
using UnityEngine;

public class Share : MonoBehaviour {

    public void OnShareTextWithImage(string text, Texture2D texture, string fileName) {
        Console.WriteLine("share: " + text + " [" + fileName + " " + texture.width + "x" + texture.height + "]");
    }
}
