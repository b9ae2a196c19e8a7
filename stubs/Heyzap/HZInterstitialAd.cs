// Stand-in for the Heyzap ad SDK's interstitials: fetch readies an ad for a placement tag, show
// shows (prints) a fetched one and uses it up. No network.
using System;
using System.Collections.Generic;

public static class HZInterstitialAd
{
    private static readonly HashSet<string> fetched = new HashSet<string>();

    public static void fetch(string tag) => fetched.Add(tag);

    public static void show(string tag)
    {
        if (fetched.Remove(tag)) Console.WriteLine("[Heyzap shows an interstitial for " + tag + "]");
    }
}
