// Stand-in for the scripts' ads manager (Unity Ads, AdMob and Heyzap), which GUI_Manager calls. No ad
// network can be reached here, so no ad shows: it only says that one was asked for.
using System;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void ShowUnityAdmobHeyzap()
    {
        Console.WriteLine("ad asked for (stand-in: no ad shows)");
    }
}
