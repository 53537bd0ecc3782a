/*
 * Records named timestamps relative to a start time and keeps a static registry that maps ids to
 * loggers. Get returns the registered logger, or starts and registers a new one. The static Log
 * goes through Get, so logging to an unknown id creates a logger for it. ToString reports each
 * point as seconds since the start time.
 */
using System;
using System.Collections.Generic;

namespace WelleLia.CubeBrowser.Helpers
{
    public class TimeLogger
    {
        private static readonly Dictionary<string, TimeLogger> _loggers = new Dictionary<string, TimeLogger>();

        public static TimeLogger Start(string id)
        {
            var res = new TimeLogger();
            Register(id, res);
            return res;
        }

        public string Id { get; set; }
        private readonly Dictionary<string, DateTime> _logPoints = new Dictionary<string, DateTime>();
        private DateTime _startTime = DateTime.Now;

        public TimeLogger()
        {
        }

        public static void Register(string id, TimeLogger tl)
        {
            // Registering an id that is already taken replaces the earlier logger.
            _loggers[id] = tl;
        }

        public static TimeLogger Get(string id)
        {
            if (!_loggers.TryGetValue(id, out var res))
            {
                res = Start(id);
            }
            return res;
        }

        public static void Log(string id, string name)
        {
            Get(id).Log(name);
        }

        public void Start()
        {
            _startTime = DateTime.Now;
        }

        public void Log(string name)
        {
            lock (_logPoints)
            {
                // Logging the same name again overwrites its earlier time.
                _logPoints[name] = DateTime.Now;
            }
        }

        public override string ToString()
        {
            var lines = new List<string>();
            lock (_logPoints)
            {
                foreach (var p in _logPoints)
                {
                    // For example, a point named load logged 1.5 s after the start appears as
                    // load|1.5.
                    lines.Add($"{p.Key}|{(p.Value - _startTime).TotalSeconds}");
                }
            }
            // Neither Start nor Get sets Id, so it is empty unless the caller assigns it.
            return Id + "|" + string.Join("|", lines.ToArray());
        }

        public static void Stop(string id)
        {
            _loggers.Remove(id);
        }

        public void Predate(DateTime predate)
        {
            // Replaces the reference time, so every reported elapsed value is measured from the
            // given moment.
            _startTime = predate;
        }
    }
}
