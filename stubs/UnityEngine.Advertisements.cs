/*
 * Ad stand-in for Unity Ads (UnityEngine.Advertisements): no ad service is reached; every ad shown
 * reports that it was watched to the end.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            System.Console.WriteLine("Ad shown: " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
