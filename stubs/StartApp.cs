// Stand-in for the StartApp ad SDK's wrapper, which StartAppBackPlugin calls. No ad network can be
// reached here, so no ad loads and no exit ad shows.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd()
        {
            Console.WriteLine("StartApp: no ad loaded (stand-in)");
        }

        public static bool onBackPressed(string gameObjectName)
        {
            Console.WriteLine("StartApp: no exit ad shown (stand-in)");
            return false;
        }
    }
}
