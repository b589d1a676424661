// Stand-in for the Amplitude analytics service: prints each event with its properties.
using System;
using System.Collections.Generic;
using System.Linq;

public class Amplitude {

    public static Amplitude Instance = new Amplitude();

    public void logEvent(string name, Dictionary<string, object> properties) {
        Console.WriteLine("analytics: " + name + " {" + string.Join(", ", properties.Select(p => p.Key + ": " + p.Value)) + "}");
    }
}
