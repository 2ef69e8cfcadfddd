/*
 * Stand-in for the ad service (UnityEngine.Advertisements), not the service: showing an ad prints
 * one line that it was shown and returns; no real ads.
 */
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Console.WriteLine("Ad shown: " + placementId);
    }
}
