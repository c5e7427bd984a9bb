// Stand-in for the Infinario analytics SDK, which can't be had here: the service is not rebuilt and nothing
// is sent anywhere. Each event is kept in Tracked, for a reader to see, and written on standard output as
// "analytics <event> <properties>".
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infinario
{
    public class Infinario
    {
        static Infinario _instance;
        public readonly List<string> Tracked = new List<string>();

        public static Infinario GetInstance()
        {
            return _instance ?? (_instance = new Infinario());
        }

        // The token names the account that events go to; nothing is sent, so it is not kept.
        public void Initialize(string projectToken) { }

        public void TrackSessionStart() { Track("session start"); }

        public void SessionStatus(bool paused) { Track(paused ? "session paused" : "session resumed"); }

        public void Track(string eventName, Dictionary<string, object> properties = null)
        {
            string line = properties == null ? eventName
                : eventName + " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
            Tracked.Add(line);
            Console.WriteLine("analytics " + line);
        }
    }
}
