using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo, group Z7: vehicles, their brands, models and series, alerts, warranties, images, parts,
    /// and the web fleet's brands, models and series.
    /// </summary>
    public class ZensazoZ7Tests
    {
        [Fact]
        public void ViaturasCriadasProcuradasAlteradasInativadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Logic();
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-01", teMarca = "Renault", teModelo = "Clio", inProprietario = 9701, teNome = "Rui",
                    teContacto = "910000001", dhData_Livrete = new DateTime(2020, 5, 4) }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-02", teMarca = "Renault", teModelo = "Megane", inProprietario = 9701, teNome = "Rui" }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03", teMarca = "Opel", teModelo = "Corsa", teNome = "Ana" }, out _);
                var repetida = logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03" }, out string mensagemRepetida);
                var renault = logic.DevolveRegistos("", "Renault", "", "Z7-", 2, 1, null, out int totalRenault).Single();
                var doDono = logic.DevolveRegistosByProprietario(9701).Count;
                var viatura = logic.DevolveRegistos("Z7-00-01", 1, 10, out _).Single();
                viatura.teCor = "Azul";
                viatura.teNome = "Rui Silva";
                logic.UpdateViatura(viatura, out _);
                viatura.teCor = "Verde";
                viatura.teNome = "Outro";
                logic.UpdateViatura_Zensazo(viatura, out _);
                var inativa = logic.Inativa_Viatura("Z7-00-02", out _);
                var ativas = string.Join(",", logic.DevolveRegistos("", "", "", "Z7-", null, null, false, out _).Select(v => v.teMatricula));
                var listas = string.Join("|", logic.DevolveViaturasAutocomplete("Z7-00")) + ";" + string.Join("|", logic.Viaturas_AutoCompleteMatricula("7-00-03"))
                    + ";" + logic.DevolveViaturaMatricula("Z7-00-03").teModelo + ";" + logic.DevolveDadosProprietarioByMatricula("Z7-00-01").teContacto
                    + ";" + string.Join("|", logic.DevolveViaturasSimplificado("Z7-", 1, 2, out int totalSimplificado).Select(v => v.teMatricula)) + ";" + totalSimplificado;
                var existe = logic.ExisteViatura("Z7-00-03", out string mensagemExiste) && logic.VerificaExisteRegisto("Z7-00-03") && !logic.VerificaExisteRegisto("Z7-99-99");
                var apagada = logic.ApagaViatura("Z7-00-03", out _) && !logic.ApagaViatura("Z7-00-03", out string mensagemApaga) && mensagemApaga.Contains("inexistente");
                return (repetida + ";" + (mensagemRepetida != ""), renault.teMatricula + ";" + totalRenault + ";" + doDono, inativa + ";" + ativas, listas,
                    existe + ";" + mensagemExiste, apagada, logic.DevolveRegistos("Z7-00-99", null, null, out _).Count);
            });
            Assert.Equal("False;True", r.Item1);
            Assert.Equal("Z7-00-02;2;2", r.Item2);
            Assert.Equal("True;Z7-00-01,Z7-00-03", r.Item3);
            Assert.Equal("Z7-00-01|Z7-00-03;Z7-00-03 - Opel Corsa;Corsa;910000001;Z7-00-01|Z7-00-02;3", r.Item4);
            Assert.Equal("True;A viatura Z7-00-03 já existe.", r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Verde|Rui Silva|2020-05-04", BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', teCor, teNome, DATE(dhData_Livrete)) FROM tbViaturas WHERE teMatricula = 'Z7-00-01'"));
        }

        [Fact]
        public void AlertasAdicionadosProcuradosETratados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Alertas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Alertas_Logic();
                var primeiro = logic.AdicionaLinha(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "C", inCliente = 9701, loActivo = true, dhData = new DateTime(2026, 1, 1),
                    teResumo = "Travões" }, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "O", loActivo = true, dhData = new DateTime(2026, 1, 2), teResumo = "Encomenda",
                    teDocTipo = "OR", inDocNumero = 9702 }, out int idEncomenda, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-02", teNatureza = "C", loActivo = true, dhData = new DateTime(2026, 1, 3), teResumo = "Pneus" },
                    out int idPneus, out _);
                var daViatura = string.Join(",", logic.DevolveRegistos("Z7-00-01", "", null, null).Select(a => a.teResumo));
                var doCliente = logic.DevolveRegistos("Z7-00-01", "C", 9701, true).Single().teResumo;
                var doDocumento = logic.DevolveRegistosTipoNrDoc("OR", 9702, true).Single().inCodigo == idEncomenda;
                var porIds = string.Join(",", logic.DevolveRegistosListaIds(new List<int> { idEncomenda, idPneus }).Select(a => a.teResumo));
                var tratado = logic.ColocaComoTratado(idPneus, out _);
                var inexistente = logic.ColocaComoTratado(-1, out string mensagem);
                return (primeiro, daViatura, doCliente, doDocumento, porIds, tratado + ";" + inexistente + ";" + mensagem,
                    logic.DevolveRegistos("Z7-00-02", "", null, true).Count + logic.DevolveRegistosListaIds(new List<int>()).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Encomenda,Travões", r.Item2);
            Assert.Equal("Travões", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("Pneus,Encomenda", r.Item5);
            Assert.Equal("True;False;Alerta inexistente: -1", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Alertas WHERE teMatricula = 'Z7-00-02' AND loTratado = 1 AND loActivo = 0")));
        }

        [Fact]
        public void CilindradasCriadasFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Cilindradas_Logic();
                int id = logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1200", inArtigo = 9701 }, out _);
                logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1600", inArtigo = 9702 }, out _);
                var doArtigo = logic.DevolveRegistos(0, "Z7", 9702).Single().teDescricao;
                var cilindrada = logic.DevolveRegistos(id, "", 0).Single();
                cilindrada.teDescricao = "Z7 1250";
                var alterada = logic.AlteraRegisto(cilindrada, out _);
                var apagada = logic.ApagaRegisto(id, out _);
                var inexistente = logic.ApagaRegisto(id, out string mensagem);
                return (id > 0, doArtigo, alterada && apagada, inexistente + ";" + mensagem.StartsWith("Cilindrada inexistente"), logic.DevolveRegistos(0, "Z7 9", 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Z7 1600", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7 1600", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'"));
        }
    }
}
