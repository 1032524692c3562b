// The host's part of Logic's event processing (LogicProcessor): it opens the main database, gives the
// settings of two machines, sends their events and prints what the "events" table holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DLib.Common;
using DLib.v2;
using DLibConnector;
using Logic;
using selmcrmi.ComputersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.SQLServerAudit;

class Program
{
    /// <summary>
    /// Builds a row from alternating names and values: Linha("a", 1, "b", 2) sets a=1 and b=2. An
    /// odd count makes nomesValores[i + 1] run past the array at the last name, and a non-string in
    /// a name slot fails the cast.
    /// </summary>
    static DRow Linha(params object[] nomesValores)
    {
        var row = new DRow();
        for (int i = 0; i < nomesValores.Length; i += 2)
            row.SetValue((string)nomesValores[i], nomesValores[i + 1]);
        return row;
    }

    /// <summary>
    /// Builds one input event row from its machine, log format, description id and event time.
    /// </summary>
    static DRow Evento(string maquina, string formato, int descricao, DateTime hora)
    {
        return Linha("monitored machine", maquina, "log format", formato, "description id", descricao, "event time", hora);
    }

    static int Main()
    {
        string log = Path.Combine(Path.GetTempPath(), "eventos.log");
        // AutoFlush puts each log line in the file as it is written, because the writer is never
        // closed before Main returns.
        Logger.LogWriter.Output = new StreamWriter(log) { AutoFlush = true };

        DLibAPI.SetMainDBase(new DBase("principal"));
        // Seeds the descriptions that events are matched against by "description id"; 9999 is not
        // seeded, so the last event of the async batch has no description.
        DLibAPI.MainDBaseInsertNRows("descriptions", new List<DRow>
        {
            Linha("description id", 4624, "description", "An account was logged on", "os version", "Windows 10"),
            Linha("description id", 33205, "description", "Audit event", "os version", "SQL Server 2019")
        });
        // The printout below casts "internal hash" to string and takes its first 12 characters, so
        // every stored row must carry a hash of at least that length.
        Config.UseInternalHash = true;
        // Events with no known description are not kept, which the 9999 event tests.
        ProfilesManager.SetArchiveUnclassified(false);
        // LogFormatProcessor keeps a computer's events only when both the computer and its group
        // are enabled, and times are checked against the group's NormalOperationTime string.
        ComputersManager.SaveSettings(
            new[] { new ComputerGroupInfo { Id = 1, Name = "Balcao", NormalOperationTime = "1-5 08:00-19:00;6 09:00-13:00", Enabled = true } },
            new[] { new ComputerInfo { Name = "BALCAO01", GroupId = 1, Enabled = true } },
            new string[0], new string[0]);
        SQLServerAuditSettingsMgr.SaveSettings(new SQLServerAuditSettings
        {
            Servers = { new SQLServerInfo { Name = "BDGESTOC", GroupName = "Bases", Enabled = true } },
            Groups = { new SQLGroupInfo { Name = "Bases", NormalOperationTime = "1-7 02:00-06:00", Enabled = true } }
        });

        // 14 December 2026 is a Monday and the 19th a Saturday, as the names say; 22:00 lies
        // outside both time spans in the Balcao group's string.
        DateTime segunda10h = new DateTime(2026, 12, 14, 10, 0, 0), sabado22h = new DateTime(2026, 12, 19, 22, 0, 0);
        bool sync = LogicProcessor.ProcessEventsSync(new List<DRow>
        {
            Evento("BALCAO01", "windows", 4624, segunda10h), Evento("BALCAO01", "windows", 4624, sabado22h)
        });
        // Mixes both machines, DESCONHECIDO (absent from the settings), an SQL event at 03:00
        // inside the Bases span 02:00-06:00, and description 9999.
        bool async = LogicProcessor.ProcessEventsAsync(new List<DRow>
        {
            Evento("BDGESTOC", "sql", 33205, segunda10h), Evento("BALCAO01", "windows", 4624, segunda10h),
            Evento("DESCONHECIDO", "windows", 4624, segunda10h), Evento("BDGESTOC", "sql", 33205, new DateTime(2026, 12, 15, 3, 0, 0)),
            Evento("BALCAO01", "windows", 9999, segunda10h)
        });
        Console.WriteLine("ProcessEventsSync: {0}, ProcessEventsAsync: {1}", sync, async);

        // Async work may still be adding rows, so the count is polled until two reads 500 ms apart
        // agree; starting at -1 forces at least one wait.
        DTable eventos = DLibAPI.GetMainDBaseTable("events");
        long contagem = -1;
        while (contagem != eventos.RowCount)
        {
            contagem = eventos.RowCount;
            Thread.Sleep(500);
        }

        Console.WriteLine("events: {0} rows", contagem);
        foreach (DRow row in eventos.GetRows(0, contagem - 1))
            Console.WriteLine("{0:HH:mm:ss.fff} | {1,-9} | {2,-7} | {3:ddd HH:mm} | normal hours: {4,-5} | {5} ({6}) | hash {7}",
                row.GetValue("internal timestamp"), row.GetValue("monitored machine"), row.GetValue("log format"),
                row.GetValue("event time"), row.GetValue("normal operation time"), row.GetValue("description"),
                row.GetValue("os version"), ((string)row.GetValue("internal hash")).Substring(0, 12));

        // Stopped only after the table has settled, so the async batch has been read before
        // shutdown.
        LogicProcessor.StopProcessing();
        Console.WriteLine("log: {0}", log);
        return 0;
    }
}
