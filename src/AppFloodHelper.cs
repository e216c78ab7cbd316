/*
 * Initializes the AppFlood SDK for every ad type using the two key constants, then preloads a
 * panel ad with both extra arguments null.
 */
using UnityEngine;

public static class AppFloodHelper
{
    private const string APP_FLOOD_KEY = "YOUR_APPFLOOD_APP_KEY";
    private const string APP_FLOOD_SECRET = "YOUR_APPFLOOD_SECRET_KEY";

    public static void Init()
    {
        AppFlood.Initialize(APP_FLOOD_KEY, APP_FLOOD_SECRET, AppFlood.AD_ALL);
        AppFlood.Preload(AppFlood.AD_PANEL, null, null);
    }
}
