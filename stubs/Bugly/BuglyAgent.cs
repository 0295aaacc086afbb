// Library stand-in (Bugly crash reporter): reports are logged; nothing is sent.
using System;
using UnityEngine;

public static class BuglyAgent
{
    public static string UserId { get; private set; }

    public static void ConfigDefault(string channel, string version, string user, long delay) { }
    /// <summary>
    /// InitWithAppId and EnableExceptionHandler do nothing in this stub, whereas the Bugly plugin
    /// initialises its SDK with the app id and installs its handler for uncaught exceptions.
    /// </summary>
    public static void InitWithAppId(string appId) { }
    public static void EnableExceptionHandler() { }
    public static void SetUserId(string userId) => UserId = userId;

    public static void ReportException(Exception e, string message) => Debug.Log("Bugly: " + message + ": " + e);
    public static void ReportException(string name, string message, string stackTrace) => Debug.Log("Bugly: " + name + ": " + message);
}
