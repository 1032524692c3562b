/*
 * Covers the fleet logic: routes, vehicles, vehicle movements and their documents, temporary
 * operator documents, incident reasons, incidents, maintenance, and fuel records with their
 * attachment rows. Each test deletes its PR-prefixed rows, child rows before their parents, then
 * calls the logic inside AspNet.Executa. Failed adds below return 0 with the database message, and
 * lookups pass 0, empty strings, null or MinValue where they select nothing in particular. Tests
 * that store files wrap themselves in ComPastaDosDossiers, which points the dossier folder setting
 * at a temporary path and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.PelneRex;
using Model.PelneRex;
using Model.RotaMais;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/PelneRex: the fleet's routes and vehicles, their movements and documents, incidents, maintenance and
    /// the files of incidents, maintenance and fuel records (kept under the dossier folder of tbGlobais).
    /// </summary>
    public class PelneRexTests
    {
        /// <summary>
        /// Dossier root used while the attachment tests run; it is deleted before and after each
        /// use.
        /// </summary>
        private const string Pasta = "/tmp/pelnerex_dossiers";

        /// <summary>
        /// Saves the current setting, points it at Pasta, runs the test and restores the setting in
        /// finally. A null saved value means the key did not exist, so the key is deleted rather
        /// than updated.
        /// </summary>
        private static void ComPastaDosDossiers(Action teste)
        {
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            // Removes files left by an earlier run, so the file counts start at zero.
            if (Directory.Exists(Pasta)) Directory.Delete(Pasta, true);
            // REPLACE INTO writes the key whether or not it already exists.
            BaseDados.Executa("gestoc", "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '" + Pasta + "')");
            try
            {
                teste();
            }
            finally
            {
                // Quotes in the saved value are doubled so the restoring UPDATE remains valid SQL.
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(Pasta)) Directory.Delete(Pasta, true);
            }
        }

        [Fact]
        public void RotasPorFilial()
        {
            // Route 9401 serves branch 71, and route 9402 serves branches 71 and 72.
            BaseDados.Executa("gestoc", "DELETE FROM tbRotas_Filiais WHERE byRota IN (9401, 9402); DELETE FROM tbRotas WHERE byCodigo IN (9401, 9402);" +
                "INSERT INTO tbRotas VALUES (9401, 'PR Rota Norte'), (9402, 'PR Rota Sul'); INSERT INTO tbRotas_Filiais VALUES (9401, 71), (9402, 71), (9402, 72)");
            var (filial, rota, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new Rota_Logic();
                // One row per route and branch pair: branch 71 returns both routes, route 9402
                // returns its two branches, and route 9401 with branch 72 matches no pair.
                return (string.Join(",", logic.DevolveRegistos(0, 71).Select(r => r.teDescricao)),
                    string.Join(",", logic.DevolveRegistos(9402, 0).Select(r => r.byFilial)), logic.DevolveRegistos(9401, 72).Count);
            });
            Assert.Equal("PR Rota Norte,PR Rota Sul", filial);
            Assert.Equal("71,72", rota);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void DocumentosDosClientesDaRotaEEstado()
        {
            // Customer 9401 has PRF and PRG number 10 on route 9401 in branch 71 with state 1, and
            // PRF 11 on route 9402 in branch 72 with state 2.
            BaseDados.Executa("gestoc", "DELETE FROM tbRota_Cliente_Documentos WHERE inCliente = 9401;" +
                "INSERT INTO tbRota_Cliente_Documentos (inRota, byFilial, inCliente, teDocumento_Tipo, inDocumento_Numero, inEstado) VALUES " +
                "(9401, 71, 9401, 'PRF', 10, 1), (9401, 71, 9401, 'PRG', 10, 1), (9402, 72, 9401, 'PRF', 11, 2)");
            var (tipos, rota, alterado, msg, inexistente) = AspNet.Executa(() =>
            {
                var logic = new Rota_Cliente_Documento_Logic();
                // Number 10, both types, branch 71, state 1 and customer 9401 together select the
                // two number-10 documents.
                var tipos2 = string.Join(",", logic.DevolveRegistos(10, new List<string> { "PRF", "PRG" }, 71, 0, 1, 9401).Select(d => d.teDocumento_Tipo));
                // Filtering by route 9402 and the customer leaves only document 11.
                var rota2 = logic.DevolveRegistos(0, new List<string>(), 0, 9402, 0, 9401).Single().inDocumento_Numero;
                var ok = logic.AlteraEstado(10, "PRG", 3, out string m1);
                // No document 99 exists, so the call fails and m2 receives the message checked
                // below.
                var falha = logic.AlteraEstado(99, "PRG", 3, out string m2);
                return (tipos2, rota2, ok && !falha, m2, logic.DevolveRegistos(0, new List<string> { "PRX" }, 0, 0, 0, 0).Count);
            });
            Assert.Equal("PRF,PRG", tipos);
            Assert.Equal(11, rota);
            Assert.True(alterado);
            Assert.Contains("Não existe nenhum documento", msg);
            Assert.Equal(0, inexistente);
            Assert.Equal(3, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inEstado FROM tbRota_Cliente_Documentos WHERE inCliente = 9401 AND teDocumento_Tipo = 'PRG'")));
            // Only the PRG row of number 10 changed; the PRF row with the same number keeps state
            // 1.
            Assert.Equal(1, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inEstado FROM tbRota_Cliente_Documentos WHERE inCliente = 9401 AND teDocumento_Tipo = 'PRF' AND inDocumento_Numero = 10")));
        }

        [Fact]
        public void ViaturasDaFrotaPorFilialMatriculaEInternas()
        {
            // Values follow the table's column order: plate, make, model, branch and an internal
            // flag.
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Frota WHERE teMatricula LIKE 'PR-%';" +
                "INSERT INTO tbViaturas_Frota VALUES ('PR-01-AA', 'Renault', 'Master', 71, 1), ('PR-02-BB', 'Fiat', 'Ducato', 71, 0), ('PR-03-CC', 'Ford', 'Transit', 72, 1)");
            var (internas, todas, matricula, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new Viatura_Logic();
                // The internal list is cut to PR- plates, but the branch 71 count is not, so it
                // expects no other vehicle in that branch. PR-01-AA is in branch 71, so asking for
                // it in branch 72 gives nothing.
                return (string.Join(",", logic.DevolveRegistos(0, "", true).Where(v => v.teMatricula.StartsWith("PR-")).Select(v => v.teMatricula)),
                    logic.DevolveRegistos(71, "", null).Count, logic.DevolveRegistos(0, "PR-02-BB", false).Single().teModelo, logic.DevolveRegistos(72, "PR-01-AA", null).Count);
            });
            Assert.Equal("PR-01-AA,PR-03-CC", internas);
            Assert.Equal(2, todas);
            Assert.Equal("Ducato", matricula);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MotivosDeIncidencias()
        {
            // Deletes incident contents, then incidents, then reasons, because each level refers
            // to the one above it.
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Incidencias_Conteudo c JOIN tbWebViaturas_Incidencias i ON i.inCodigo = c.inIncidencia WHERE i.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWebViaturas_Incidencias WHERE teMatricula LIKE 'PR-%'; DELETE FROM tbWeb_Motivos_Incidencias WHERE teDescricao LIKE 'PR %'");
            var (lido, repetido, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Motivos_Incidecias_Logic();
                var id = logic.AdicionaRegisto(new Web_Motivos_Incidencias_Model { teDescricao = "PR Pneu furado" }, out string m1);
                // A second reason with the same description is refused: the add returns 0, the
                // message contains Duplicate, and only one row remains in the table.
                var outro = logic.AdicionaRegisto(new Web_Motivos_Incidencias_Model { teDescricao = "PR Pneu furado" }, out string m2);
                // Reading with -1 matches no reason.
                return (logic.DevolveRegistos(id).Single().teDescricao, outro, m2, logic.DevolveRegistos(-1).Count);
            });
            Assert.Equal("PR Pneu furado", lido);
            Assert.Equal(0, repetido);
            Assert.Contains("Duplicate", msg);
            Assert.Equal(0, nenhum);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Motivos_Incidencias WHERE teDescricao = 'PR Pneu furado'"));
        }

        [Fact]
        public void MovimentosDasViaturasEmTransitoEPorRota()
        {
            // The document rows of PR movements are deleted first, joined through the movement
            // code they point to.
            BaseDados.Executa("gestoc", "DELETE d FROM tbWeb_Viaturas_Documentos d JOIN tbWeb_Viaturas v ON v.inCodigo = d.inRegisto_Viatura WHERE v.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWeb_Viaturas WHERE teMatricula LIKE 'PR-%'");
            var (pagina, total, transito, porRota, chegou, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viatura_Logic();
                // a and b are two exits of PR-01-AA on 1 and 2 March, on routes 9401 and 9402,
                // both from branch 71 by operator 5. PR-02-BB leaves on 3 March, by operator 6, on
                // route 9401.
                var a = logic.AdicionaRegisto(new Web_Viaturas_Model { teMatricula = "PR-01-AA", byFilial = 71, byOperador = 5, inRota = 9401, dhSaida = new DateTime(2026, 3, 1, 8, 0, 0), inQuilometrosSaida = 1000 }, out string m1);
                var b = logic.AdicionaRegisto(new Web_Viaturas_Model { teMatricula = "PR-01-AA", byFilial = 71, byOperador = 5, inRota = 9402, dhSaida = new DateTime(2026, 3, 2, 8, 0, 0), inQuilometrosSaida = 1100 }, out string m2);
                logic.AdicionaRegisto(new Web_Viaturas_Model { teMatricula = "PR-02-BB", byFilial = 71, byOperador = 6, inRota = 9401, dhSaida = new DateTime(2026, 3, 3, 8, 0, 0) }, out string m3);
                // With paging arguments 2 and 1, a single row comes back and it is a, while total2
                // counts both movements that match branch, operator, plate and dates.
                var pagina2 = logic.DevolveRegistos(2, 1, 0, 71, 5, "PR-01-AA", new DateTime(2026, 3, 1), new DateTime(2026, 3, 2), out int total2).Single().inCodigo == a;
                // Null paging arguments plus the code b fetch that one movement; MinValue dates
                // leave the dates unfiltered.
                var movimento = logic.DevolveRegistos(null, null, b, 0, 0, "", DateTime.MinValue, DateTime.MinValue, out int t).Single();
                movimento.dhChegada = new DateTime(2026, 3, 2, 18, 0, 0);
                movimento.inQuilometrosChegada = 1250;
                var ok = logic.AlteraRegisto(movimento, out string m4);
                // Code -1 does not exist, so the update fails with a não existe message.
                var falha = logic.AlteraRegisto(new Web_Viaturas_Model { inCodigo = -1, teMatricula = "PR-09-ZZ", dhSaida = DateTime.Now }, out string m5);
                // Once b has an arrival, the movements still in transit are a and PR-02-BB, both
                // on route 9401, listed PR-02-BB first. A 2027 window matches none of the
                // movements.
                return (pagina2, total2, logic.DevolveRegistosEmTransito(71).Count(v => v.teMatricula.StartsWith("PR-")),
                    string.Join(",", logic.DevolveRegistosEmTransitobyRota(71, 9401).Select(v => v.teMatricula)), ok, !falha && m5.Contains("não existe"),
                    logic.DevolveRegistos(1, 10, 0, 71, 0, "PR-01-AA", new DateTime(2027, 1, 1), new DateTime(2027, 1, 31), out int t3).Count);
            });
            Assert.True(pagina);
            Assert.Equal(2, total);
            Assert.Equal(2, transito);
            Assert.Equal("PR-02-BB,PR-01-AA", porRota);
            Assert.True(chegou);
            Assert.True(inexistente);
            Assert.Equal(0, nenhum);
            // The arrival kilometres reached the row for route 9402.
            Assert.Equal(1250, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inQuilometrosChegada FROM tbWeb_Viaturas WHERE teMatricula = 'PR-01-AA' AND inRota = 9402")));
        }

        [Fact]
        public void DocumentosDoMovimentoDaViatura()
        {
            // Inserts a movement directly and reads its code back, so the two PRF documents can
            // point to it.
            BaseDados.Executa("gestoc", "DELETE d FROM tbWeb_Viaturas_Documentos d JOIN tbWeb_Viaturas v ON v.inCodigo = d.inRegisto_Viatura WHERE v.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWeb_Viaturas WHERE teMatricula LIKE 'PR-%'; INSERT INTO tbWeb_Viaturas (teMatricula, byFilial, dhSaida) VALUES ('PR-01-AA', 71, '2026-03-01 08:00')");
            var movimento = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inCodigo FROM tbWeb_Viaturas WHERE teMatricula = 'PR-01-AA'"));
            BaseDados.Executa("gestoc", "INSERT INTO tbWeb_Viaturas_Documentos (inRegisto_Viatura, teDocumento_Tipo, inDocumento_Numero) VALUES (" + movimento + ", 'PRF', 10), (" + movimento + ", 'PRF', 11)");
            var (doMovimento, entregue, recusado, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viatura_Documentos_Logic();
                // Looks the same movement up through the logic by branch and plate, without paging
                // or dates.
                var registo = new Web_Viatura_Logic().DevolveRegistos(null, null, 0, 71, 0, "PR-01-AA", DateTime.MinValue, DateTime.MinValue, out int t).Single().inCodigo;
                var novo = logic.AdicionaRegisto(new Web_Viatura_Documentos_Model { inRegisto_Viatura = registo, teDocumento_Tipo = "PRG", inDocumento_Numero = 3 }, out string m1);
                // Reads the new document by its code, marks it delivered and saves it.
                var documento = logic.DevolveRegistos(novo, 0).Single();
                documento.loEntregue = true;
                var ok = logic.AlteraRegisto(documento, out string m2);
                // Movement -1 does not exist, so the add returns 0 and the message names the
                // foreign key.
                var falha = logic.AdicionaRegisto(new Web_Viatura_Documentos_Model { inRegisto_Viatura = -1, teDocumento_Tipo = "PRG", inDocumento_Numero = 4 }, out string m3);
                // Lists every document of the movement, then rereads the new one by both codes to
                // see the saved flag.
                return (string.Join(",", logic.DevolveRegistos(0, registo).Select(d => d.teDocumento_Tipo + d.inDocumento_Numero)), ok && logic.DevolveRegistos(novo, registo).Single().loEntregue,
                    falha, m3, logic.DevolveRegistos(0, -1).Count);
            });
            Assert.Equal("PRF10,PRF11,PRG3", doMovimento);
            Assert.True(entregue);
            Assert.Equal(0, recusado);
            Assert.Contains("foreign key", msg);
            Assert.Equal(0, nenhum);
            // Only the new PRG document is delivered.
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Viaturas_Documentos WHERE inRegisto_Viatura = " + movimento + " AND loEntregue = 1"));
        }

        [Fact]
        public void DocumentosTemporariosDoOperador()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Viaturas_Documentos_Temp WHERE teDocumento_Tipo LIKE 'PR%'");
            var (hoje, porTipo, apagado, outraVez, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viaturas_Documentos_Temp_Logic();
                // Three documents of operator 94: PRF 10 and PRG 10 on 1 March, and PRF 12 on 2
                // March.
                var a = logic.AdicionaRegisto(new Web_Viaturas_Documentos_Temp_Model { byOperador = 94, teDocumento_Tipo = "PRF", inDocumento_Numero = 10, dhCriacao = new DateTime(2026, 3, 1, 9, 0, 0) }, out string m1);
                logic.AdicionaRegisto(new Web_Viaturas_Documentos_Temp_Model { byOperador = 94, teDocumento_Tipo = "PRG", inDocumento_Numero = 10, dhCriacao = new DateTime(2026, 3, 1, 17, 0, 0) }, out string m2);
                logic.AdicionaRegisto(new Web_Viaturas_Documentos_Temp_Model { byOperador = 94, teDocumento_Tipo = "PRF", inDocumento_Numero = 12, dhCriacao = new DateTime(2026, 3, 2, 9, 0, 0) }, out string m3);
                // The date selects a whole day: the 09:00 and 17:00 rows of 1 March are both
                // counted, and the 2 March row is not.
                var doDia = logic.DevolveRegistos(0, 94, 0, "", new DateTime(2026, 3, 1)).Count;
                // Number 10 with type PRF gives one row, a, so the joined text is a single True.
                var tipo = string.Join(",", logic.DevolveRegistos(0, 94, 10, "PRF", DateTime.MinValue).Select(d => d.inCodigo == a));
                var ok = logic.ApagaRegisto(a, out string m4);
                // Deleting a a second time fails, because the row is gone.
                var falha = logic.ApagaRegisto(a, out string m5);
                return (doDia, tipo, ok, falha, m5, logic.DevolveRegistos(a, 0, 0, "", DateTime.MinValue).Count);
            });
            Assert.Equal(2, hoje);
            Assert.Equal("True", porTipo);
            Assert.True(apagado);
            Assert.False(outraVez);
            Assert.Contains("não existe", msg);
            Assert.Equal(0, nenhum);
            // The other two rows remain after the delete.
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Viaturas_Documentos_Temp WHERE byOperador = 94 AND teDocumento_Tipo LIKE 'PR%'"));
        }

        [Fact]
        public void IncidenciasEFotosNaPastaDosDossiers()
        {
            // The two reasons are inserted by SQL, and their codes are read back by description
            // below.
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Incidencias_Conteudo c JOIN tbWebViaturas_Incidencias i ON i.inCodigo = c.inIncidencia WHERE i.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWebViaturas_Incidencias WHERE teMatricula LIKE 'PR-%'; DELETE FROM tbWeb_Motivos_Incidencias WHERE teDescricao LIKE 'PR %';" +
                "INSERT INTO tbWeb_Motivos_Incidencias (teDescricao) VALUES ('PR Avaria'), ('PR Acidente')");
            ComPastaDosDossiers(() =>
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new Web_Viaturas_Incidencias_Logic();
                    var motivos = new Web_Motivos_Incidecias_Logic().DevolveRegistos(0).Where(m => m.teDescricao.StartsWith("PR ")).ToDictionary(m => m.teDescricao, m => m.inCodigo);
                    // a is an Avaria on 1 March by operator 5; the second incident, an Acidente on
                    // 5 March, has no operator.
                    var a = logic.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "PR-01-AA", inMotivo = motivos["PR Avaria"], byOperador = 5, dhData = new DateTime(2026, 3, 1, 10, 0, 0) }, out string m1);
                    logic.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "PR-01-AA", inMotivo = motivos["PR Acidente"], dhData = new DateTime(2026, 3, 5, 10, 0, 0) }, out string m2);
                    // Reason -1 does not exist, so the add returns 0 with a foreign key message.
                    var falha = logic.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "PR-01-AA", inMotivo = -1, dhData = DateTime.Now }, out string m3);
                    // Page 2 of one row within March is a, and total counts both incidents of the
                    // plate.
                    var pagina = logic.DevolveRegistos(0, 0, "PR-01-AA", 2, 1, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), out int total).Single().inCodigo == a;
                    // Only the Acidente incident has that reason, and its date gives day 5.
                    var porMotivo = logic.DevolveRegistos(0, motivos["PR Acidente"], "", null, null, DateTime.MinValue, DateTime.MinValue, out int t1).Single().dhData.Day;
                    // Each attachment becomes a file under the dossier folder plus a content row
                    // whose code is returned; the second code is larger.
                    var foto1 = logic.AdicionaAnexosIncidencia(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } }, "PR-01-AA", a, "Frente", out string m4);
                    var foto2 = logic.AdicionaAnexosIncidencia(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 4, 5 } }, "PR-01-AA", a, "Lado", out string m5);
                    var conteudos = new Web_Viaturas_Incidencias_Conteudo_Logic().DevolveRegistos(0, a);
                    byte[] lidos;
                    // Opens the stored file of the first attachment, reads up to ten bytes and
                    // trims the array to the count actually read.
                    using (var s = logic.DevolveFotoIncidencia(foto1))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    string recusa;
                    // Incident code 0 is refused with an ArgumentException whose message mentions
                    // Incidência.
                    try { logic.AdicionaAnexosIncidencia(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, "PR-01-AA", 0, "", out string m6); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    // Returns seven values; the last slot holds a nested tuple of the bytes read,
                    // the refusal text and the incident code.
                    return (falha == 0 && m3.Contains("foreign key"), pagina && total == 2, porMotivo, foto2 > foto1,
                        string.Join(",", conteudos.Select(c => c.teDesignacao)), conteudos[0].teCaminho.Replace('\\', '/'), (string.Join(",", lidos), recusa, a));
                });
                Assert.True(r.Item1);
                Assert.True(r.Item2);
                Assert.Equal(5, r.Item3);
                Assert.True(r.Item4);
                Assert.Equal("Frente,Lado", r.Item5);
                // Files go in Incidencias/<incident>/ and are named with the incident code, a
                // two-digit sequence and the given extension. Backslashes were turned into slashes
                // before comparing.
                Assert.Equal(Pasta + "/Incidencias/" + r.Item7.Item3 + "/" + r.Item7.Item3 + "_01.jpg", r.Item6);
                Assert.Equal("1,2,3", r.Item7.Item1);
                Assert.Contains("Incidência", r.Item7.Item2);
                // Exactly two files exist in the incident's folder.
                Assert.Equal(r.Item7.Item3 + "_01.jpg;" + r.Item7.Item3 + "_02.jpg", string.Join(";", Directory.GetFiles(Pasta + "/Incidencias/" + r.Item7.Item3).Select(Path.GetFileName).OrderBy(n => n)));
            });
        }

        [Fact]
        public void ConteudosDasIncidenciasRecusadosSemIncidencia()
        {
            var (recusado, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viaturas_Incidencias_Conteudo_Logic();
                // Incident -1 does not exist, so the content row is refused with 0 and a foreign
                // key message.
                var id = logic.AdicionaRegisto(new Web_Viaturas_Incidencias_Conteudo_Model { inIncidencia = -1, teDesignacao = "PR", teCaminho = "/tmp/x.jpg" }, out string m);
                return (id, m, logic.DevolveRegistos(0, -1).Count);
            });
            Assert.Equal(0, recusado);
            Assert.Contains("foreign key", msg);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ManutencoesEFotosNaPastaDosDossiers()
        {
            // Contents are deleted before their maintenance rows.
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Manutencoes_Conteudo c JOIN tbWebViaturas_Manutencoes m ON m.inCodigo = c.inManutencao WHERE m.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWebViaturas_Manutencoes WHERE teMatricula LIKE 'PR-%'");
            ComPastaDosDossiers(() =>
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new Web_Viaturas_Manutencoes_Logic();
                    // PR-01-AA gets Óleo on 1 February and Pneus on 1 April; PR-02-BB gets Travões
                    // on 10 February.
                    var a = logic.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "PR-01-AA", dhData = new DateTime(2026, 2, 1), teDescricao = "Óleo", moValor = 80.5m, inQuilometros = 1000 }, out string m1);
                    logic.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "PR-01-AA", dhData = new DateTime(2026, 4, 1), teDescricao = "Pneus", moValor = 300m }, out string m2);
                    logic.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "PR-02-BB", dhData = new DateTime(2026, 2, 10), teDescricao = "Travões" }, out string m3);
                    // Page 2 of one row for PR-01-AA is Óleo, and total is 2.
                    var pagina = logic.DevolveRegistos(0, "PR-01-AA", 2, 1, DateTime.MinValue, DateTime.MinValue, out int total).Single().teDescricao;
                    // February holds Óleo and Travões across both plates, giving 2.
                    var fevereiro = logic.DevolveRegistos(0, "", null, null, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28), out int t1).Count(m => m.teMatricula.StartsWith("PR-"));
                    var manutencao = logic.DevolveRegistos(a, "", null, null, DateTime.MinValue, DateTime.MinValue, out int t2).Single();
                    manutencao.moValor = 95m;
                    // Saves the changed value, which is read back as 95 at the end.
                    var ok = logic.AtualizaRegisto(manutencao, out string m4);
                    // Code -1 does not exist, so the update fails with não existe.
                    var falha = logic.AtualizaRegisto(new Web_Viaturas_Manutencoes_Model { inCodigo = -1, teMatricula = "PR-09-ZZ", dhData = DateTime.Now }, out string m5);
                    var foto1 = logic.AdicionaAnexosManutencao(new Anexos_Model { TipoFicheiro = ".pdf", Bytes = new byte[] { 7, 8, 9 } }, "PR-01-AA", a, "Fatura", out string m6);
                    var foto2 = logic.AdicionaAnexosManutencao(new Anexos_Model { TipoFicheiro = ".pdf", Bytes = new byte[] { 1 } }, "PR-01-AA", a, "Recibo", out string m7);
                    var conteudos = new Web_Viaturas_Manutencoes_Conteudo_Logic().DevolveRegistos(0, a);
                    byte[] lidos;
                    using (var s = logic.DevolveFotoManutencoes(foto1))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    bool recusada;
                    // Maintenance code 0 is refused with an ArgumentException.
                    try { logic.AdicionaAnexosManutencao(new Anexos_Model { TipoFicheiro = ".pdf", Bytes = new byte[1] }, "PR-01-AA", 0, "", out string m8); recusada = false; }
                    catch (ArgumentException) { recusada = true; }
                    return (pagina + "|" + total + "|" + fevereiro, ok && !falha && m5.Contains("não existe"), foto2 > foto1,
                        string.Join(",", conteudos.Select(c => c.teDesignacao)), conteudos[0].teCaminho.Replace('\\', '/'), string.Join(",", lidos), (recusada, a));
                });
                Assert.Equal("Óleo|2|2", r.Item1);
                Assert.True(r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("Fatura,Recibo", r.Item4);
                // PDF files go in Manutencao/<maintenance>/ and are named the same way as the
                // incident files.
                Assert.Equal(Pasta + "/Manutencao/" + r.Item7.Item2 + "/" + r.Item7.Item2 + "_01.pdf", r.Item5);
                Assert.Equal("7,8,9", r.Item6);
                Assert.True(r.Item7.Item1);
                Assert.Equal(r.Item7.Item2 + "_01.pdf;" + r.Item7.Item2 + "_02.pdf", string.Join(";", Directory.GetFiles(Pasta + "/Manutencao/" + r.Item7.Item2).Select(Path.GetFileName).OrderBy(n => n)));
                Assert.Equal(95m, Convert.ToDecimal(BaseDados.Escalar("gestoc", "SELECT moValor FROM tbWebViaturas_Manutencoes WHERE inCodigo = " + r.Item7.Item2)));
            });
        }

        [Fact]
        public void ConteudosDasManutencoesRecusadosSemManutencao()
        {
            var (recusado, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viaturas_Manutencoes_Conteudo_Logic();
                // Maintenance -1 does not exist, so the content row is refused with 0 and a
                // foreign key message.
                var id = logic.AdicionaRegisto(new Web_Viaturas_Manutencoes_Conteudo_Model { inManutencao = -1, teDesignacao = "PR", teCaminho = "/tmp/x.pdf" }, out string m);
                return (id, m, logic.DevolveRegistos(0, -1).Count);
            });
            Assert.Equal(0, recusado);
            Assert.Contains("foreign key", msg);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ConteudosDoCombustivel()
        {
            // Inserts one fuel record by SQL and reads its code, so the contents can refer to it.
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Combustivel_Conteudo c JOIN tbWebViaturas_Combustivel r ON r.inCodigo = c.inRegistoCombustivel WHERE r.teMatricula LIKE 'PR-%';" +
                "DELETE FROM tbWebViaturas_Combustivel WHERE teMatricula LIKE 'PR-%'; INSERT INTO tbWebViaturas_Combustivel (teMatricula, dhData, nuLitros) VALUES ('PR-01-AA', '2026-03-01', 40)");
            var registo = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inCodigo FROM tbWebViaturas_Combustivel WHERE teMatricula = 'PR-01-AA'"));
            var (lido, doRegisto, recusado, msg, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Web_Viaturas_Combustivel_Conteudo_Logic();
                // Looks the fuel record up by plate through the logic, with no paging or dates.
                var combustivel = new Zensazo.tbWebViaturas_Combustivel_Logic().DevolveRegistos(0, "PR-01-AA", 0, null, null, DateTime.MinValue, DateTime.MinValue, out int t).Single().inCodigo;
                var id = logic.AdicionaRegisto(new Web_Viaturas_Combustivel_Conteudo_Model { inRegistoCombustivel = combustivel, teDesignacao = "Talão", teCaminho = "/tmp/talao.jpg" }, out string m1);
                logic.AdicionaRegisto(new Web_Viaturas_Combustivel_Conteudo_Model { inRegistoCombustivel = combustivel, teDesignacao = "Fatura", teCaminho = "/tmp/fatura.jpg" }, out string m2);
                // Record -1 does not exist, so the add returns 0 with a foreign key message.
                var falha = logic.AdicionaRegisto(new Web_Viaturas_Combustivel_Conteudo_Model { inRegistoCombustivel = -1, teCaminho = "/tmp/x.jpg" }, out string m3);
                // The record's contents come back in the order they were added.
                return (logic.DevolveRegistos(id, 0).Single().teCaminho, string.Join(",", logic.DevolveRegistos(0, combustivel).Select(c => c.teDesignacao)), falha, m3, logic.DevolveRegistos(0, -1).Count);
            });
            Assert.Equal("/tmp/talao.jpg", lido);
            Assert.Equal("Talão,Fatura", doRegisto);
            Assert.Equal(0, recusado);
            Assert.Contains("foreign key", msg);
            Assert.Equal(0, nenhum);
            // Exactly two content rows belong to the record.
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebViaturas_Combustivel_Conteudo WHERE inRegistoCombustivel = " + registo));
        }
    }
}
