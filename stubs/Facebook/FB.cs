// Stand-in for the Facebook SDK (Facebook.Unity.FB): initialises at once and prints the app
// activation and each logged app event.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate inOnInitComplete)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: Init");
            if (inOnInitComplete != null) inOnInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("Facebook: ActivateApp");
        }

        public static void LogAppEvent(string inLogEvent, float? inValueToSum = null, Dictionary<string, object> inParameters = null)
        {
            Console.WriteLine("Facebook: LogAppEvent " + inLogEvent + (inValueToSum.HasValue ? " " + inValueToSum.Value : string.Empty));
        }
    }
}
