/*
 * Decides which events from one monitored machine are kept, and hands them to a LogFormatProcessor
 * chosen by the batch's log format. Initialize looks the machine up both as a computer and as a
 * SQL server, and builds one format processor per log format of each kind it finds. Each format
 * processor gets that kind's settings and normal-operation-time encoder. If the machine is not
 * found or is disabled, Initialize sets IgnoreAll, and ProcessEvents then drops every batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selmcrmi.ComputersSettings;
using selmcrmi.SQLServerAudit;

namespace Logic
{
    /// <summary>
    /// LogicProcessor caches one instance per machine name and replaces it when configuration or
    /// the database changes.
    /// </summary>
    class MachineProcessor
    {
        public string MachineName { get; set; }
        /// <summary>
        /// Set by Initialize, or directly by LogicProcessor for a fallback instance that was never
        /// initialized. When true, every non-empty batch yields an empty list.
        /// </summary>
        public bool IgnoreAll { get; set; }

        private selmcrmi.NormalOpTimeEncoder CompNOTEncoder { get; set; }
        private selmcrmi.NormalOpTimeEncoder SQLNOTEncoder { get; set; }

        private Dictionary<string, LogFormatProcessor> m_logFormatProcessor = new Dictionary<string, LogFormatProcessor>();

        public static string[] COMPUTER_LOG_FORMATS = { "windows", "syslog", "text", "snmp" };
        public static string[] SQL_LOG_FORMATS = { "sql", "oracle" };
        public static string[] SERVER_LOG_FORMATS = { "sql", "snmp", "syslog", "oracle" };
        /// <summary>
        /// A name can match both a computer and a SQL server, and then formats of both kinds are
        /// registered. Processing stays on if either the machine and its group are both enabled, or
        /// the server and its group are both enabled.
        /// </summary>
        public void Initialize()
        {
            ComputersManager mgr = new ComputersManager();
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();

            ComputerInfo compInfo = mgr.GetComputerByName(MachineName);
            SQLServerInfo sqlInfo = settings.LookupServerByName(MachineName);

            LANDETROLog.LogInfo("Computer settings loaded.");

            if (compInfo == null && sqlInfo == null)
            {
                LANDETROLog.LogInfo("No computer found, ignoring events.");
                IgnoreAll = true;
                return;
            }
            ComputerGroupInfo compGroup = null;
            SQLGroupInfo sqlGroup = null;
             
            bool compEnabled = false;
            bool sqlEnabled = false;

            List<string> enabledLogFormats = new List<string>();
            if (compInfo != null)
            {
                LANDETROLog.LogInfo("Initializing for computer.");
                enabledLogFormats.AddRange(COMPUTER_LOG_FORMATS);              
                compGroup = mgr.GetGroup(compInfo.GroupId);
                CompNOTEncoder = new selmcrmi.NormalOpTimeEncoder(compGroup.NormalOperationTime);
                compEnabled = compInfo.Enabled && compGroup.Enabled;
            }

            if (sqlInfo != null)
            {
                LANDETROLog.LogInfo("Initializing for sql server.");
                enabledLogFormats.AddRange(SQL_LOG_FORMATS);
                sqlGroup = settings.LookupGroupByServerName(sqlInfo.Name);
                SQLNOTEncoder = new selmcrmi.NormalOpTimeEncoder(sqlGroup.NormalOperationTime);
                sqlEnabled = sqlInfo.Enabled && sqlGroup.Enabled;

            }

            if (!sqlEnabled && !compEnabled)
            {
                LANDETROLog.LogInfo("Computer/sql server disabled, ignoring events.");
                IgnoreAll = true;
                return;
            }
           
            foreach (string logFormat in enabledLogFormats)
            {
                LANDETROLog.LogInfo("Processing log source {0}", logFormat);
                m_logFormatProcessor[logFormat] = new LogFormatProcessor
                {
                    LogFormat = logFormat,
                    MachineProc = this,
                    ArchiveUnclassified = selmcrmi.ProfilesSettings.ProfilesManager.ArchiveUnclassified()
                };

                // The computer and SQL format lists share no entries, so each format is set up
                // from exactly one kind of settings. Any format outside the computer list is set
                // up as a SQL format.
                if (COMPUTER_LOG_FORMATS.Contains(logFormat))
                {
                    m_logFormatProcessor[logFormat].InitializeForComputer(compInfo, compGroup);
                    m_logFormatProcessor[logFormat].NOTEncoder = CompNOTEncoder;
                }
                else
                {
                    m_logFormatProcessor[logFormat].InitializeForSQLServer(sqlInfo, sqlGroup);
                    m_logFormatProcessor[logFormat].NOTEncoder = SQLNOTEncoder;
                }

                
            }
        }
        /// <summary>
        /// An empty list is returned as it is.
        /// </summary>
        public List<DLib.v2.DRow> ProcessEvents(List<DLib.v2.DRow> events)
        {

            selmcrmi.Performance.PerformanceAdjust.Delay();

            if (events.Count == 0)
                return events;
            if (!IgnoreAll)
            {
                selmcrmi.Performance.PerformanceAdjust.Delay();
                LANDETROLog.LogInfo("We have {0} events and IgnoreAll is false", events.Count);
                string logFormat = "";
                try
                {
                   // The format of the first row selects the processor for the whole batch. A read
                   // failure leaves the format empty, and the batch is then dropped.
                   logFormat = DLib.Common.ByteConverter.ToString(events[0].GetValue("log format")).ToLowerInvariant();
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Unable to retreive log format, events will be ignored - this should not happen !!!!");
                    LANDETROLog.LogException(ex);
                }
                if (m_logFormatProcessor.ContainsKey(logFormat))
                {
                    selmcrmi.Performance.PerformanceAdjust.Delay();
                    LANDETROLog.LogInfo("Log format processor found for {0} - processing.", logFormat);
                    return m_logFormatProcessor[logFormat].ProcessEvents(events);
                }
            }
            // Reached when IgnoreAll is set or no processor exists for the format. The empty
            // result makes the caller skip storing.
            LANDETROLog.LogError("All events are beeing ignored for machine {0}", MachineName);
            return new List<DLib.v2.DRow>();
            
        }
    }
}
