// Stand-in for the AdMob adverts. No "no ads" purchase has been made (unpaid), so they stay enabled.
using System;

public class AdMob {

    public bool isEnabled = true;

    public void Show(int place) {
        Console.WriteLine("admob advert " + place);
    }
}
