// Stand-ins for the ad services, Unity Ads and the StartApp SDK (not the SDKs): nothing is shown,
// each call prints what it would do.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string game_id) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placement) { return initialized; }

        public static void Show(string placement, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + (placement ?? "default"));
            // Always reports Finished at once; Unity Ads can also report Skipped or Failed.
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult { Finished }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { Console.WriteLine("StartApp: init"); }
        public static void loadAd() { Console.WriteLine("StartApp: ad loaded"); }
        public static void showAd() { Console.WriteLine("StartApp: ad shown"); }

        // No back ad here: the caller quits.
        public static bool onBackPressed(string game_object_name) { return false; }
    }
}
