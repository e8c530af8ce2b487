// Stand-in for the host tool's assertion and logging helpers (written from how this project calls them).
using System;
using System.Diagnostics;

namespace torneTec.SystemDesk.Core
{
    public static class DoAssert
    {
        public static void IfArgumentNull(object argument, string name)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}

namespace torneTec.SystemDesk.Core.Logging
{
    public abstract class LoggingMonitor : IDisposable
    {
        protected string Name { get; private set; }

        public static T GetInstance<T>(string name) where T : LoggingMonitor, new()
        {
            T monitor = new T();
            monitor.Name = name;
            monitor.Start();
            return monitor;
        }

        protected abstract void Start();

        public abstract void Dispose();
    }

    /// <summary>Logs how long the monitored block took.</summary>
    public class PerformanceLoggingMonitor : LoggingMonitor
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        protected override void Start()
        {
            stopwatch.Start();
        }

        public override void Dispose()
        {
            Console.WriteLine("[performance] " + Name + ": " + stopwatch.ElapsedMilliseconds + " ms");
        }
    }
}
