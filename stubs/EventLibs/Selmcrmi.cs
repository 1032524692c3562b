// Stands in for the host's selmcrmi library: ConfigMgr (the change dates), NormalOpTimeEncoder (normal
// operation hours), PerformanceAdjust (throttle) and ProfilesManager (archive of unclassified events).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace selmcrmi
{
    public static class ConfigMgr
    {
        private static readonly object m_lock = new object();

        /// <summary>Moved forward by every settings change made through this library.</summary>
        public static DateTime LastUIActivity { get; private set; } = DateTime.MinValue;

        /// <summary>Moved forward when the event sources (the syslog lists) change.</summary>
        public static DateTime LastEventSourcesChange { get; private set; } = DateTime.MinValue;

        internal static void UIActivity()
        {
            lock (m_lock)
                LastUIActivity = Later(LastUIActivity);
        }

        internal static void EventSourcesChanged()
        {
            lock (m_lock)
                LastEventSourcesChange = Later(LastEventSourcesChange);
        }

        // Two changes within one clock tick still give two later dates.
        private static DateTime Later(DateTime previous)
        {
            DateTime now = DateTime.Now;
            return now > previous ? now : previous.AddTicks(1);
        }
    }

    /// <summary>
    /// Normal operation hours as "days from-to" entries separated by ';', days 1 (Monday) to 7
    /// (Sunday), e.g. "1-5 08:00-18:00;6 09:00-13:00". The end hour is excluded.
    /// </summary>
    public class NormalOpTimeEncoder
    {
        private readonly List<Tuple<int, int, TimeSpan, TimeSpan>> m_periods = new List<Tuple<int, int, TimeSpan, TimeSpan>>();

        public NormalOpTimeEncoder(string normalOperationTime)
        {
            foreach (string entry in (normalOperationTime ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Trim().Split(' ');
                string[] days = parts[0].Split('-');
                string[] hours = parts[1].Split('-');
                m_periods.Add(Tuple.Create(int.Parse(days[0]), int.Parse(days[days.Length - 1]),
                    TimeSpan.Parse(hours[0], CultureInfo.InvariantCulture), TimeSpan.Parse(hours[1], CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>True when the time falls inside the normal operation hours.</summary>
        public bool Encode(DateTime time)
        {
            int day = time.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
            foreach (var p in m_periods)
                if (day >= p.Item1 && day <= p.Item2 && time.TimeOfDay >= p.Item3 && time.TimeOfDay < p.Item4)
                    return true;
            return false;
        }
    }
}

namespace selmcrmi.Performance
{
    public static class PerformanceAdjust
    {
        /// <summary>The pause that the host asks for between processing steps (0: none).</summary>
        public static int DelayMilliseconds { get; set; }

        public static void Delay()
        {
            if (DelayMilliseconds > 0)
                Thread.Sleep(DelayMilliseconds);
        }
    }
}

namespace selmcrmi.ProfilesSettings
{
    public static class ProfilesManager
    {
        private static bool m_archiveUnclassified;

        public static void SetArchiveUnclassified(bool archive)
        {
            m_archiveUnclassified = archive;
            ConfigMgr.UIActivity();
        }

        /// <summary>Whether events that nothing classifies are kept.</summary>
        public static bool ArchiveUnclassified()
        {
            return m_archiveUnclassified;
        }
    }
}

// LogicProcessor imports these two namespaces but calls nothing in them; a namespace exists in an
// assembly only through a type, so each holds one empty class.
namespace selmcrmi.EventProcessor
{
    internal static class NamespaceMarker { }
}

namespace selmcrmi.ActionConfiguration
{
    internal static class NamespaceMarker { }
}
