// Stand-in for the reward videos: each video is watched to its end at once.
using System;
using UnityEngine;

public class ShowUnityAd : MonoBehaviour {

    public void WatchVideo() {
        Console.WriteLine("reward video watched");
        if (MainController.videoType == Enums.VideoType.ShowMoney)
            MainController.videoType = Enums.VideoType.CompletedMoney;
        else if (MainController.videoType == Enums.VideoType.Choose)
            MainController.videoType = Enums.VideoType.CompletedChoose;
    }
}
