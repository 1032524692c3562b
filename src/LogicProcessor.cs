/*
 * Routes batches of event rows to a per-machine processor and inserts what that processor returns
 * into the main database's events table. Callers either process a batch on their own thread
 * (ProcessEventsSync) or split it by monitored machine and put the parts on a shared queue
 * (ProcessEventsAsync). A pool of threads, started by the static constructor, drains that queue.
 * Both paths meet in ProcessAndStoreEvents, which looks up a cached MachineProcessor, filters the
 * rows and stores any survivors. The class also keeps a syslog white/black list and a description
 * cache that is filled incrementally, each guarded by its own lock.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DLibConnector;
using DLib.v2;
using DLib.Common;
using DLib.LogicalView;
using Logger;
using selmcrmi;
using selmcrmi.ProfilesSettings;
using selmcrmi.EventProcessor;
using selmcrmi.Performance;
using selmcrmi.ActionConfiguration;
using SP.v2;
using selmcrmi.ComputersSettings;

namespace Logic
{
    /// <summary>
    /// All state is static and shared by the caller threads and the processing threads.
    /// </summary>
    public static class LogicProcessor
    {
        private const string MONITORED_MACHINE = "monitored machine";
        private const string TABLE_NAME_EVENTS = "events";
        private const string TABLE_NAME_DESCRIPTIONS = "descriptions";

        /// <summary>
        /// This string is the lock object for refreshing the lists. TestWhiteBlackListForSyslog
        /// takes the same lock, so the two exclude each other.
        /// </summary>
        private static string WHITE_BLACK_LOCK = "white black list lock";

        private const int MAX_CHUNKS_IN_QUEUE = 100;
        private const int QUEUE_SLEEP_TIME = 500;

        /// <summary>
        /// Both lists are null until the first refresh, and they are set back to null only for the
        /// moment of a reload inside the lock.
        /// </summary>
        private static List<string> m_syslogWhiteList = null;
        private static List<string> m_syslogBlackList = null;
        private static DateTime m_lastBlackWhiteRefreshDate = DateTime.MinValue;

        /// <summary>
        /// Holds the last configuration UI activity time already acted on. A newer value from
        /// ConfigMgr empties m_machineProcessors, so every machine is initialized again from the
        /// current settings.
        /// </summary>
        private static DateTime m_lastUIActivity = DateTime.MinValue;
        /// <summary>
        /// Holds the main database id in use when the processor cache was last checked. A different
        /// id also empties the cache.
        /// </summary>
        private static string m_lastDatabaseId = "";
        /// <summary>
        /// Holds the number of rows of the descriptions table already copied into
        /// m_descriptionsCache, so a refresh reads only the rows added since.
        /// </summary>
        private static long m_numDescriptionsAlreadyProcessed = 0;
        private static string m_databaseId = "";   

        private static Queue<ProcessingInfo> m_processingQueue = new Queue<ProcessingInfo>();
        private static Dictionary<string, MachineProcessor> m_machineProcessors = new Dictionary<string, MachineProcessor>();

        /// <summary>
        /// Cleared by StopProcessing. The processing threads and ProcessEventsAsync check it.
        /// </summary>
        private static bool m_keepProcessing = true;

        internal class DescriptionInfo
        {
            public string Description = "";
            public string OSVersion = "";
        }

        /// <summary>
        /// Maps a description id to its text and OS version. When a row has an id that is already
        /// present, the later row replaces the earlier entry.
        /// </summary>
        private static Dictionary<int, DescriptionInfo> m_descriptionsCache = new Dictionary<int, DescriptionInfo>();

        /// <summary>
        /// Runs on the first use of the class and starts one thread per logical processor. These
        /// are foreground threads, so they keep the process alive until StopProcessing lets their
        /// loops end.
        /// </summary>
        static LogicProcessor() 
        {
            LANDETROLog.LogInfo("Initializing logic processor.");

            LANDETROLog.LogInfo("Starting {0} processing threads.", Environment.ProcessorCount);
            for (int i = 0; i < Environment.ProcessorCount; i++)
            {
                Thread t = new Thread(ProcessingThread);
                t.Name = string.Format("logic processor thread #{0}", i);
                t.Start(i);
            }
        }

        /// <summary>
        /// Only flips the flag, without waiting. Each thread finishes its current chunk, and chunks
        /// still queued are not processed.
        /// </summary>
        public static void StopProcessing()
        {
            LANDETROLog.LogInfo("Stopping processing threads");
            m_keepProcessing = false;
        }
        /// <summary>
        /// The black list wins: a name on both lists is rejected. A name on neither list is also
        /// rejected. The name is lowercased first, so only lowercase list entries can match.
        /// </summary>
        public static bool TestWhiteBlackListForSyslog(string machineName)
        {
            machineName = machineName.ToLowerInvariant();
            
            RefreshWhiteBlackLists();

            lock (WHITE_BLACK_LOCK)
            {
                if (m_syslogBlackList.Contains(machineName))
                    return false;
                if (m_syslogWhiteList.Contains(machineName))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Loads the lists on first use. After that it reloads them when ConfigMgr reports an
        /// event-source change newer than the last one applied. A reload nulls the lists and calls
        /// this method again, which works because the lock is reentrant for the thread already
        /// holding it.
        /// </summary>
        public static void RefreshWhiteBlackLists()
        {
            lock (WHITE_BLACK_LOCK)
            {
                if (m_syslogBlackList == null)
                {
                    
                    m_syslogBlackList = new List<string>();
                    m_syslogWhiteList = new List<string>();

                    ComputersManager.GetBlackWhiteListForSyslog(ref m_syslogWhiteList, ref m_syslogBlackList);

                }
                else if (m_lastBlackWhiteRefreshDate < ConfigMgr.LastEventSourcesChange)
                {
                    m_lastBlackWhiteRefreshDate = ConfigMgr.LastEventSourcesChange;
                    m_syslogWhiteList = null;
                    m_syslogBlackList = null;
                    RefreshWhiteBlackLists();
                }
            }

        }
        /// <summary>
        /// On failure it returns an empty string, so affected rows are grouped and looked up under
        /// the machine name "".
        /// </summary>
        private static string GetMonitoredMachine(DRow evt)
        {
            try
            {
                return ByteConverter.ToString(evt.GetValue(MONITORED_MACHINE)).ToLowerInvariant();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unable to get monitored machine from event, probably the field is null - all events will be ignored - this should not happen!!!!!");
                LANDETROLog.LogException(ex);

                return "";
            }
        }
        /// <summary>
        /// Takes the machine from the first row only, so the whole list is treated as one machine's
        /// chunk. An empty list counts as success without touching the database.
        /// </summary>
        public static bool ProcessEventsSync(List<DRow> events)
        {
            if (events.Count == 0)
            {
                LANDETROLog.LogInfo("Got 0 events, returning true.");
                return true;
            }

            try
            {
                string monitoredMachine = GetMonitoredMachine(events[0]);

                ProcessingInfo procInfo = new ProcessingInfo
                {
                    MonitoredMachine = monitoredMachine,
                    Events = events
                };

                LANDETROLog.LogInfo("Processing {0} events for machine {1}", procInfo.Events.Count, procInfo.MonitoredMachine);

                PerformanceAdjust.Delay();
                return ProcessAndStoreEvents(procInfo);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Error processing events");
                LANDETROLog.LogException(ex);
                return false;
            }

        }
        /// <summary>
        /// Returns false once processing has been stopped. When 100 or more chunks are waiting, it
        /// blocks the caller and polls every 500 ms until the threads drain the queue, which
        /// throttles producers.
        /// </summary>
        public static bool ProcessEventsAsync(List<DRow> events)
        {
            if (!m_keepProcessing)
                return false;
            try
            {
                if (m_processingQueue.Count >= MAX_CHUNKS_IN_QUEUE)
                {
                    LANDETROLog.LogInfo("Queue is full, waiting ...");
                    while (m_processingQueue.Count >= MAX_CHUNKS_IN_QUEUE)
                        Thread.Sleep(QUEUE_SLEEP_TIME);
                }

                LANDETROLog.LogInfo("Processing {0} events", events.Count);

                // Splits the batch by machine. For example, rows from A, B, A become two chunks, A
                // with 2 rows and B with 1, queued in the order their first rows appear.
                Dictionary<string, ProcessingInfo> chunks = new Dictionary<string, ProcessingInfo>();

                foreach (DRow row in events)
                {
                    string monitoredMachine = GetMonitoredMachine(row);
                    if (!chunks.ContainsKey(monitoredMachine))
                    {
                        chunks[monitoredMachine] = new ProcessingInfo
                        {
                            MonitoredMachine = monitoredMachine
                        };

                    }
                    chunks[monitoredMachine].Events.Add(row);
                }

                lock (m_processingQueue)
                {
                    foreach (ProcessingInfo procInfo in chunks.Values)
                    {
                        PerformanceAdjust.Delay();
                        LANDETROLog.LogInfo("Queueing {0} events for machine {1} - {2} chunks in queue", procInfo.Events.Count, procInfo.MonitoredMachine, m_processingQueue.Count);
                        m_processingQueue.Enqueue(procInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each thread dequeues at most one chunk per pass and pauses briefly before every poll.
        /// The result of ProcessAndStoreEvents is discarded here, so failures on this path show up
        /// only in the log.
        /// </summary>
        private static void ProcessingThread(object param)
        {
            while (m_keepProcessing)
            {
                ProcessingInfo procInfo = null;
                Thread.Sleep(MAX_CHUNKS_IN_QUEUE);
                lock (m_processingQueue)
                {
                    if (m_processingQueue.Count > 0)
                    {
                        procInfo = m_processingQueue.Dequeue();
                        LANDETROLog.LogInfo("Processing {0} events, queue has {1} chunks left.", procInfo.Events.Count, m_processingQueue.Count);
                    }
                }
                // Processing runs outside the queue lock, so the other threads can dequeue chunks
                // meanwhile.
                if (procInfo != null)
                {
                    LANDETROLog.LogInfo("Processing {0} events for machine {1}", procInfo.Events.Count, procInfo.MonitoredMachine);
                    PerformanceAdjust.Delay();
                    ProcessAndStoreEvents(procInfo);
                }
            }
        }
        /// <summary>
        /// Returns true when the processor keeps no rows, because there is nothing to store.
        /// Otherwise the result is the outcome of the insert.
        /// </summary>
        private static bool ProcessAndStoreEvents(ProcessingInfo procInfo)
        {
            try
            {   
                PerformanceAdjust.Delay();
                LANDETROLog.LogInfo("Processing events for machine {0} - attepting to get machine processor.", procInfo.MonitoredMachine);
                MachineProcessor proc = GetMachineProcessor(procInfo.MonitoredMachine);

                LANDETROLog.LogInfo("Processing {0} events for machine {1}", procInfo.Events.Count, procInfo.MonitoredMachine);
                
                List<DRow> resEvents = proc.ProcessEvents(procInfo.Events);
                
                if (resEvents.Count > 0)
                {
                    LANDETROLog.LogInfo("Storing {0} events for machine {1}", resEvents.Count, procInfo.MonitoredMachine);
                    PerformanceAdjust.Delay();
                    return StoreEvents(resEvents);
                }
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Error processing events for machine {0}", procInfo.MonitoredMachine);
                LANDETROLog.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// The lock serializes the cache checks and the creation of processors, so each machine is
        /// initialized once per cache generation.
        /// </summary>
        private static MachineProcessor GetMachineProcessor(string monitoredMachine)
        {
            lock (m_machineProcessors)
            {
                try
                {
                    LANDETROLog.LogInfo("Checking for configuration changes: {0} -> {1}", selmcrmi.ConfigMgr.LastUIActivity, m_lastUIActivity);
                 
                    if (selmcrmi.ConfigMgr.LastUIActivity > m_lastUIActivity)
                    {
                        LANDETROLog.LogInfo("Configuration change detected, recreating logic processors");
                        m_lastUIActivity = selmcrmi.ConfigMgr.LastUIActivity;
                        m_machineProcessors.Clear();
                    }

                    string dbId = DLibAPI.GetMainDBase().Id;
                    if (m_lastDatabaseId != dbId)
                    {
                        LANDETROLog.LogInfo("Database change detected, recreating logic processors");
                        m_lastDatabaseId = dbId;
                        m_machineProcessors.Clear();
                    }

                    if (!m_machineProcessors.ContainsKey(monitoredMachine))
                    {
                        LANDETROLog.LogInfo("Machine processor for {0} not found, creating", monitoredMachine);
                        CreateMachineProcessor(monitoredMachine);
                    }
                    return m_machineProcessors[monitoredMachine];
                }
                catch (Exception ex)
                {
                    // The dummy stays in the cache, so later chunks for this machine are dropped
                    // until a configuration or database change clears the cache.
                    LANDETROLog.LogError("Unable to create machine processor, creating dummy processor to ignore all events");
                    LANDETROLog.LogException(ex);
                    m_machineProcessors[monitoredMachine] = new MachineProcessor
                    {
                        IgnoreAll = true,
                        MachineName = monitoredMachine
                    };
                    return m_machineProcessors[monitoredMachine];

                }

            }

        }
        /// <summary>
        /// Initialize runs before the processor is added. If it throws, nothing is cached, and
        /// GetMachineProcessor stores an ignore-all processor instead.
        /// </summary>
        private static void CreateMachineProcessor(string machineName)
        {

            MachineProcessor proc = new MachineProcessor
            {
                MachineName = machineName
            };

            proc.Initialize();

            m_machineProcessors[machineName] = proc;
        }

        private static bool StoreEvents(List<DRow> events)
        {
            try
            {
                LANDETROLog.LogInfo("Storing {0} events into database.", events.Count);
                LANDETROLog.LogInfo("Setting internal timestamp & hash");
                // Every row in one store call gets the same timestamp. The optional hash is
                // computed after the timestamp has been set on that row.
                DateTime now = DateTime.UtcNow;
                foreach (DRow evt in events)
                {
                    evt.SetValue("internal timestamp", now);
                    if (Config.UseInternalHash)
                        evt.SetValue("internal hash", evt.ComputeHash());
                }
                LANDETROLog.LogInfo("Packing rows");
                try
                {
                    Utils.PackRows(events);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Error packing rows");
                    LANDETROLog.LogException(ex);
                    return false;
                }


                GC.Collect();
                LANDETROLog.LogInfo("Inserting {0} rows ...", events.Count);
                return DLibAPI.MainDBaseInsertNRows(TABLE_NAME_EVENTS,events);

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Takes no lock itself and relies on its caller, GetDescriptionInfo, holding the class
        /// lock. When the main database id changes, the cache is emptied and the whole table is
        /// read again.
        /// </summary>
        internal static void UpdateDescriptionCache()
        {

            if (m_databaseId != DLibAPI.GetMainDBase().Id)
            {
                m_databaseId = DLibAPI.GetMainDBase().Id;
                m_numDescriptionsAlreadyProcessed = 0;
                m_descriptionsCache.Clear();
            }
            LANDETROLog.LogInfo("Updating description cache. Previous count is {0}.", m_descriptionsCache.Count);

            DTable descTable = DLibAPI.GetMainDBaseTable(TABLE_NAME_DESCRIPTIONS);

            long chunkSize = 1000;
            long descCount = descTable.RowCount;

            LANDETROLog.LogInfo("There are {0} new description records to add.", descCount - m_numDescriptionsAlreadyProcessed);

            long i = m_numDescriptionsAlreadyProcessed;
            while (i < descCount)
            {
                // This Math.Min caps the bound at the last row, so each call fetches at most
                // chunkSize rows. The loop always ends because i becomes max + 1.
                long max = Math.Min(descCount - 1, i + chunkSize - 1);
                List<DRow> rows = descTable.GetRows(i, max);

                foreach (DRow row in rows)
                {
                    DataRow dr = row.ToDataRow();

                    m_descriptionsCache[(int)dr.GetValue("description id")] = new DescriptionInfo
                    {
                        Description = (string)dr.GetValue("description"),
                        OSVersion = (string)dr.GetValue("os version")
                    };
                }
                i = max + 1;
            }
            
            // The counter is set to the count taken before reading, so rows added during the
            // refresh are picked up by the next one.
            m_numDescriptionsAlreadyProcessed = descCount;
            LANDETROLog.LogInfo("Description cache updated. Current count is {0}.", m_descriptionsCache.Count);
        }

        /// <summary>
        /// A cache miss triggers a refresh. An id still missing after that returns a new
        /// DescriptionInfo with empty strings, which is not cached, so each later miss reads any
        /// newly added rows again.
        /// </summary>
        internal static DescriptionInfo GetDescriptionInfo(int descId)
        {
            lock (typeof(LogicProcessor))
            {
                if (!m_descriptionsCache.ContainsKey(descId))
                {
                    UpdateDescriptionCache();
                }

                if (m_descriptionsCache.ContainsKey(descId))
                    return m_descriptionsCache[descId];
            }
            return new DescriptionInfo();
        }

    }
}
