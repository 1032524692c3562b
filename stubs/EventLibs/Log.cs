// Stands in for the host's logger: Logger.LogWriter (where the log goes, set by the host; nothing is
// written while it is null) and LANDETROLog, the log calls of LogicProcessor and MachineProcessor.
// LANDETROLog sits in the global namespace because MachineProcessor does not import Logger.
using System;
using System.IO;
using System.Threading;

namespace Logger
{
    public static class LogWriter
    {
        private static readonly object m_lock = new object();

        public static TextWriter Output { get; set; }

        public static void Write(string level, string text)
        {
            TextWriter output = Output;
            if (output == null)
                return;
            lock (m_lock)
                output.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}", DateTime.Now, Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString(), level, text);
        }
    }
}

public static class LANDETROLog
{
    public static void LogInfo(string fmt, params object[] a)
    {
        Logger.LogWriter.Write("INFO", a.Length == 0 ? fmt : string.Format(fmt, a));
    }

    public static void LogError(string fmt, params object[] a)
    {
        Logger.LogWriter.Write("ERROR", a.Length == 0 ? fmt : string.Format(fmt, a));
    }

    public static void LogException(Exception ex)
    {
        Logger.LogWriter.Write("ERROR", ex.ToString());
    }
}
