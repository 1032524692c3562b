using System;
using System.Collections.Generic;
using DLib.v2;
using selmcrmi.ComputersSettings;
using selmcrmi.SQLServerAudit;

namespace Logic
{
    /// <summary>
    /// Processes the events of one log format of one machine: gives each event the description and
    /// OS version of its "description id", keeps an event with no known description only when
    /// ArchiveUnclassified is set, and marks whether its "event time" falls in the normal operation
    /// hours. Everything is dropped while the machine's role (computer or SQL server) is disabled.
    /// </summary>
    internal class LogFormatProcessor
    {
        public string LogFormat { get; set; }
        public MachineProcessor MachineProc { get; set; }
        public bool ArchiveUnclassified { get; set; }
        public selmcrmi.NormalOpTimeEncoder NOTEncoder { get; set; }

        private bool m_enabled;

        public void InitializeForComputer(ComputerInfo compInfo, ComputerGroupInfo compGroup)
        {
            m_enabled = compInfo.Enabled && compGroup.Enabled;
        }

        public void InitializeForSQLServer(SQLServerInfo sqlInfo, SQLGroupInfo sqlGroup)
        {
            m_enabled = sqlInfo.Enabled && sqlGroup.Enabled;
        }

        public List<DRow> ProcessEvents(List<DRow> events)
        {
            List<DRow> result = new List<DRow>();
            if (!m_enabled)
                return result;

            foreach (DRow evt in events)
            {
                object descId = evt.GetValue("description id");
                LogicProcessor.DescriptionInfo info = descId == null ? null : LogicProcessor.GetDescriptionInfo(Convert.ToInt32(descId));
                if (info != null && info.Description != "")
                {
                    evt.SetValue("description", info.Description);
                    evt.SetValue("os version", info.OSVersion);
                }
                else if (!ArchiveUnclassified)
                    continue;

                object time = evt.GetValue("event time");
                if (time is DateTime && NOTEncoder != null)
                    evt.SetValue("normal operation time", NOTEncoder.Encode((DateTime)time));
                result.Add(evt);
            }
            return result;
        }
    }
}
