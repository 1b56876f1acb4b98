// The start, in place of the Android head's MainActivity: it sets up the platform (the stand-in in
// stubs/HeadlessPlatform), creates the App and starts it, then runs the main thread and prints the
// page shown and its texts whenever they change. It stops on Ctrl+C or SIGTERM, or after
// $MELLENO_RUN_SECONDS seconds when that is set.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using HeadlessPlatform;

namespace Melleno.Droid
{
    public static class MainActivity
    {
        static volatile bool _stopped;

        public static void Main(string[] args)
        {
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, Stop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, Stop))
            {
                Run();
            }
        }

        static void Stop(PosixSignalContext context)
        {
            context.Cancel = true;
            _stopped = true;
        }

        static void Run()
        {
            int.TryParse(Environment.GetEnvironmentVariable("MELLENO_RUN_SECONDS"), out int runSeconds);
            var running = Stopwatch.StartNew();

            Host.Init();
            var app = new App();
            app.SendStart();

            string shown = null;
            while (!_stopped && (runSeconds <= 0 || running.Elapsed.TotalSeconds < runSeconds))
            {
                Host.Pump(() => _stopped, 100);
                var page = Host.CurrentPage;
                var text = page == null ? null : Host.Describe(page);
                if (text != shown)
                {
                    shown = text;
                    Console.WriteLine(text);
                }
            }
        }
    }
}
