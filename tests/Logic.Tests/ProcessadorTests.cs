using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DLib.Common;
using DLib.v2;
using DLibConnector;
using selmcrmi.ComputersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.SQLServerAudit;
using Xunit;

namespace Logic.Tests
{
    /// <summary>LogicProcessor's threads run until StopProcessing; the test process can only end after it.</summary>
    public class ProcessadorFixture : IDisposable
    {
        public void Dispose()
        {
            LogicProcessor.StopProcessing();
        }
    }

    public class ProcessadorTests : IClassFixture<ProcessadorFixture>
    {
        private static readonly DateTime SegundaAs10 = new DateTime(2026, 12, 14, 10, 0, 0);

        private static DRow Evento(string maquina, string formato, int descricao)
        {
            var row = new DRow();
            row.SetValue("monitored machine", maquina);
            row.SetValue("log format", formato);
            row.SetValue("description id", descricao);
            row.SetValue("event time", SegundaAs10);
            return row;
        }

        /// <summary>A new main database (description 7 known) and the settings of PC01 (on) and PC02 (off).</summary>
        private static DTable Prepara()
        {
            DLibAPI.SetMainDBase(new DBase(Guid.NewGuid().ToString()));
            var desc = new DRow();
            desc.SetValue("description id", 7);
            desc.SetValue("description", "Logon");
            desc.SetValue("os version", "Windows 10");
            DLibAPI.MainDBaseInsertNRows("descriptions", new List<DRow> { desc });
            ComputersManager.SaveSettings(
                new[] { new ComputerGroupInfo { Id = 1, Name = "Oficina", NormalOperationTime = "1-5 08:00-18:00", Enabled = true } },
                new[] { new ComputerInfo { Name = "PC01", GroupId = 1, Enabled = true }, new ComputerInfo { Name = "PC02", GroupId = 1, Enabled = false } },
                new string[0], new string[0]);
            ProfilesManager.SetArchiveUnclassified(false);
            return DLibAPI.GetMainDBaseTable("events");
        }

        private static List<DRow> Linhas(DTable tabela)
        {
            return tabela.GetRows(0, tabela.RowCount - 1);
        }

        [Fact]
        public void LoteDeComputadorConhecidoGuardadoComDataEHash()
        {
            var eventos = Prepara();
            Config.UseInternalHash = true;
            var antes = DateTime.UtcNow;

            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC01", "Windows", 7), Evento("PC01", "Windows", 7) }));

            var linhas = Linhas(eventos);
            Assert.Equal(2, linhas.Count);
            foreach (var linha in linhas)
            {
                var data = (DateTime)linha.GetValue("internal timestamp");
                Assert.InRange(data, antes, DateTime.UtcNow);
                Assert.Equal(linha.ComputeHash(), linha.GetValue("internal hash"));
                Assert.Equal("Logon", linha.GetValue("description"));
                Assert.Equal(true, linha.GetValue("normal operation time"));
            }

            Config.UseInternalHash = false;
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("pc01", "windows", 7) }));
            Assert.Null(Linhas(eventos).Last().GetValue("internal hash"));
        }

        [Fact]
        public void MaquinaDesconhecidaOuDesativadaIgnorada()
        {
            var eventos = Prepara();

            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC99", "windows", 7) }));
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC02", "windows", 7) }));

            Assert.Equal(0, eventos.RowCount);
        }

        [Fact]
        public void ListasBrancaENegraDoSyslog()
        {
            ComputersManager.SaveSettings(new ComputerGroupInfo[0], new ComputerInfo[0],
                new[] { "Router1", "Ambos" }, new[] { "AMBOS", "Switch9" });

            Assert.True(LogicProcessor.TestWhiteBlackListForSyslog("ROUTER1"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("ambos"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("switch9"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("outro"));
        }

        [Fact]
        public void FilaAssincronaAgrupaPorMaquina()
        {
            var eventos = Prepara();
            SQLServerAuditSettingsMgr.SaveSettings(new SQLServerAuditSettings
            {
                Servers = { new SQLServerInfo { Name = "SQL01", GroupName = "Bases", Enabled = true } },
                Groups = { new SQLGroupInfo { Name = "Bases", NormalOperationTime = "1-7 00:00-06:00", Enabled = true } }
            });

            Assert.True(LogicProcessor.ProcessEventsAsync(new List<DRow>
            {
                Evento("PC01", "windows", 7), Evento("SQL01", "sql", 7), Evento("PC01", "windows", 7),
                Evento("SQL01", "sql", 7), Evento("SQL01", "sql", 7)
            }));

            for (int i = 0; i < 100 && eventos.RowCount < 5; i++)
                Thread.Sleep(100);
            var porMaquina = Linhas(eventos).GroupBy(l => (string)l.GetValue("monitored machine"))
                .ToDictionary(g => g.Key, g => g.Select(l => (bool)l.GetValue("normal operation time")).ToList());
            Assert.Equal(new[] { true, true }, porMaquina["PC01"]);
            Assert.Equal(new[] { false, false, false }, porMaquina["SQL01"]);
        }

        [Fact]
        public void LoteVazioDevolveVerdadeiro()
        {
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow>()));
            Assert.True(LogicProcessor.ProcessEventsAsync(new List<DRow>()));
        }
    }
}
