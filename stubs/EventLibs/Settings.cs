// Stands in for the host's selmcrmi.ComputersSettings and selmcrmi.SQLServerAudit: the monitored
// computers and SQL servers with their groups, enabled flags, normal operation hours and the syslog
// white and black lists. They hold what the host saves into them; each save moves the change dates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selmcrmi.ComputersSettings
{
    public class ComputerInfo
    {
        public string Name { get; set; }
        public int GroupId { get; set; }
        public bool Enabled { get; set; }
    }

    public class ComputerGroupInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string NormalOperationTime { get; set; }
        public bool Enabled { get; set; }
    }

    public class ComputersManager
    {
        private static readonly object m_lock = new object();
        private static List<ComputerGroupInfo> m_groups = new List<ComputerGroupInfo>();
        private static List<ComputerInfo> m_computers = new List<ComputerInfo>();
        private static List<string> m_syslogWhiteList = new List<string>();
        private static List<string> m_syslogBlackList = new List<string>();

        public static void SaveSettings(IEnumerable<ComputerGroupInfo> groups, IEnumerable<ComputerInfo> computers,
            IEnumerable<string> syslogWhiteList, IEnumerable<string> syslogBlackList)
        {
            lock (m_lock)
            {
                m_groups = groups.ToList();
                m_computers = computers.ToList();
                m_syslogWhiteList = syslogWhiteList.ToList();
                m_syslogBlackList = syslogBlackList.ToList();
            }
            ConfigMgr.UIActivity();
            ConfigMgr.EventSourcesChanged();
        }

        /// <summary>Both lists come back in lower case.</summary>
        public static void GetBlackWhiteListForSyslog(ref List<string> white, ref List<string> black)
        {
            lock (m_lock)
            {
                white = m_syslogWhiteList.Select(n => n.ToLowerInvariant()).ToList();
                black = m_syslogBlackList.Select(n => n.ToLowerInvariant()).ToList();
            }
        }

        /// <summary>Names compared without case; null when unknown.</summary>
        public ComputerInfo GetComputerByName(string name)
        {
            lock (m_lock)
                return m_computers.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public ComputerGroupInfo GetGroup(int groupId)
        {
            lock (m_lock)
                return m_groups.FirstOrDefault(g => g.Id == groupId);
        }
    }
}

namespace selmcrmi.SQLServerAudit
{
    public class SQLServerInfo
    {
        public string Name { get; set; }
        public string GroupName { get; set; }
        public bool Enabled { get; set; }
    }

    public class SQLGroupInfo
    {
        public string Name { get; set; }
        public string NormalOperationTime { get; set; }
        public bool Enabled { get; set; }
    }

    public class SQLServerAuditSettings
    {
        public List<SQLServerInfo> Servers { get; set; } = new List<SQLServerInfo>();
        public List<SQLGroupInfo> Groups { get; set; } = new List<SQLGroupInfo>();

        /// <summary>Names compared without case; null when unknown.</summary>
        public SQLServerInfo LookupServerByName(string name)
        {
            return Servers.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public SQLGroupInfo LookupGroupByServerName(string name)
        {
            SQLServerInfo server = LookupServerByName(name);
            return server == null ? null : Groups.FirstOrDefault(g => g.Name == server.GroupName);
        }
    }

    public static class SQLServerAuditSettingsMgr
    {
        private static SQLServerAuditSettings m_settings = new SQLServerAuditSettings();

        public static void SaveSettings(SQLServerAuditSettings settings)
        {
            m_settings = settings;
            ConfigMgr.UIActivity();
        }

        public static SQLServerAuditSettings LoadSettings()
        {
            return m_settings;
        }
    }
}
