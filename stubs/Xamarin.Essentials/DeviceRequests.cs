// The stand-in's hand-off record. Launcher, Browser, Email and Share hand their request to the
// device; here that means printing one line for it and adding the same line to Log, where a test
// can read it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceRequests
    {
        public static readonly List<string> Log = new List<string>();

        internal static Task Hand(string request)
        {
            Console.WriteLine(request);
            lock (Log)
            {
                Log.Add(request);
            }
            return Task.CompletedTask;
        }
    }
}
