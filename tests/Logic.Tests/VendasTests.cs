using System.Linq;
using Logic.Vendas;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Vendas: the sales documents of a licence plate, paged.
    /// </summary>
    public class VendasTests
    {
        [Fact]
        public void VendasDaMatriculaPaginadasEVazias()
        {
            // Deleting W6VD first lets a rerun start from these same four rows.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'W6VD';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, teMatricula) VALUES " +
                "('W6VD',1,5,'2026-01-10',100.50,'96-AA-01'),('W6VD',2,5,'2026-02-10',20,'96-AA-01'),('W6VD',3,5,'2026-03-10',30,'96-AA-01'),('W6VD',4,6,'2026-03-11',40,'96-BB-02')");
            var r = AspNet.Executa(() =>
            {
                var logic = new VendasLogic();
                // Page 0 with size 2 still returns all three, newest first, with total 3.
                var todas = logic.DevolveRegistosMatricula("96-AA-01", 0, 2, out var total);
                // Page 2 of size 2 holds only the oldest, number 1, and the total stays 3.
                var pagina2 = logic.DevolveRegistosMatricula("96-AA-01", 2, 2, out var total2);
                var nenhuma = logic.DevolveRegistosMatricula("00-XX-00", 1, 10, out var total3);
                return (string.Join(",", todas.Select(v => v.inDocumento_Numero)), total,
                    pagina2.Single().moTotal_Liquido, total2, nenhuma.Count, total3);
            });
            Assert.Equal("3,2,1", r.Item1);
            Assert.Equal(3, r.Item2);
            Assert.Equal(100.50m, r.Item3);
            Assert.Equal(3, r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal(0, r.Item6);
        }
    }
}
