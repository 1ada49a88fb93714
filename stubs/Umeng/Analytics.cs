// Stand-in for the Umeng (U-App) analytics SDK: records each event with its values and prints it. Not the real SDK.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        // Every event sent since the last engine reset, in order.
        public static readonly List<(string EventId, Dictionary<string, string> Attributes)> Events =
            new List<(string EventId, Dictionary<string, string> Attributes)>();
        public static bool Started { get; private set; }
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }
        public static bool LogEnabled { get; private set; }

        static Analytics()
        {
            Engine.Resetting += () =>
            {
                Events.Clear();
                Started = false;
                AppKey = null;
                ChannelId = null;
                LogEnabled = false;
            };
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            // Only stores the key and channel, while the SDK starts its session and uploads
            // events, which never happens here.
            Started = true;
            AppKey = appKey;
            ChannelId = channelId;
        }

        public static void SetLogEnabled(bool value)
        {
            LogEnabled = value;
        }

        public static void Event(string eventId)
        {
            Events.Add((eventId, new Dictionary<string, string>()));
            // Prints whether or not SetLogEnabled turned logging on.
            Console.WriteLine("[Umeng] Event " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Dictionary<string, string> copy = new Dictionary<string, string>(attributes);
            Events.Add((eventId, copy));
            Console.WriteLine("[Umeng] Event " + eventId + " {" + string.Join(", ", copy.Select(a => a.Key + "=" + a.Value)) + "}");
        }
    }
}
