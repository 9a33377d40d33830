// Attribution service stand-in (not the AppsFlyer SDK): answers the conversion-data request with the JSON of the
// APPSFLYER_CONVERSION_DATA setting, else with an organic-install record, sent to the object named at init.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    static string callbackObject;

    public static void setIsDebug(bool shouldEnable) { }

    public static void init(string devKey, string callbackObjectName) { callbackObject = callbackObjectName; }

    public static void getConversionData()
    {
        string data = Environment.GetEnvironmentVariable("APPSFLYER_CONVERSION_DATA");
        if (string.IsNullOrEmpty(data)) data = "{\"af_status\":\"Organic\",\"is_first_launch\":true}";
        GameObject.Find(callbackObject)?.SendMessage("didReceiveConversionData", data);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Console.WriteLine("[AppsFlyer] " + eventName + " " + string.Join(", ", eventValues));
    }
}
