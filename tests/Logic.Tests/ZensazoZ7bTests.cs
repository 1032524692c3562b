using System;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.RotaMais;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo tbWebViaturas_Combustivel_Logic (group Z7, brought in with PelneRex): fuel records and their
    /// receipt photos in the dossier folder of tbGlobais.
    /// </summary>
    public class ZensazoZ7bTests
    {
        [Fact]
        public void CombustivelEFotosDosTaloes()
        {
            const string pasta = "/tmp/z7b_dossiers";
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Combustivel_Conteudo c JOIN tbWebViaturas_Combustivel r ON r.inCodigo = c.inRegistoCombustivel WHERE r.teMatricula LIKE 'Z7B-%';" +
                "DELETE FROM tbWebViaturas_Combustivel WHERE teMatricula LIKE 'Z7B-%'; REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '" + pasta + "')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new tbWebViaturas_Combustivel_Logic();
                    var a = logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-01", byOperador = 3, dhData = new DateTime(2026, 3, 1, 9, 0, 0), nuLitros = 40.5m, moValor = 70m, inQuilometros = 1200 }, out string m1);
                    logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-01", byOperador = 3, dhData = new DateTime(2026, 3, 9, 9, 0, 0), nuLitros = 30m }, out string m2);
                    logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-02", byOperador = 4, dhData = new DateTime(2026, 3, 5, 9, 0, 0), nuLitros = 20m }, out string m3);
                    var pagina = logic.DevolveRegistos(0, "Z7B-01", 3, 2, 1, DateTime.MinValue, DateTime.MinValue, out int total).Single().inCodigo == a;
                    var periodo = string.Join(",", logic.DevolveRegistos(0, "", 0, null, null, new DateTime(2026, 3, 2), new DateTime(2026, 3, 9), out int t1).Where(c => c.teMatricula.StartsWith("Z7B")).Select(c => c.teMatricula));
                    var foto1 = logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 5, 6 } }, "Z7B-01", a, "Talão", out string m4);
                    var foto2 = logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 7 } }, "Z7B-01", a, "Fatura", out string m5);
                    byte[] lidos;
                    using (var s = logic.DevolveFotoCombustivel(foto1))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    string recusa;
                    try { logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, "Z7B-01", 0, "", out string m6); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    return (pagina && total == 2, periodo, foto2 > foto1, string.Join(",", lidos), recusa,
                        logic.DevolveRegistos(0, "Z7B-09", 0, 1, 10, DateTime.MinValue, DateTime.MinValue, out int t2).Count + t2, a);
                });
                Assert.True(r.Item1);
                Assert.Equal("Z7B-01,Z7B-02", r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("5,6", r.Item4);
                Assert.Contains("combustivel", r.Item5);
                Assert.Equal(0, r.Item6);
                Assert.Equal(2, Directory.GetFiles(pasta + "/Combustivel/" + r.Item7).Length);
                Assert.Equal(new byte[] { 5, 6 }, File.ReadAllBytes(pasta + "/Combustivel/" + r.Item7 + "/" + r.Item7 + "_01.jpg"));
                Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebViaturas_Combustivel_Conteudo WHERE inRegistoCombustivel = " + r.Item7 + " AND teDesignacao IN ('Talão', 'Fatura')"));
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }
    }
}
