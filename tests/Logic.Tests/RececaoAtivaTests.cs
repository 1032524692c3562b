using System;
using System.Collections.Generic;
using System.Linq;
using Logic.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Logic.Tests
{
    public class RececaoAtivaTests
    {
        [Fact]
        public void ItensDeCheckUpCriadosAlteradosEApagadosComAsLinhas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601; DELETE FROM tbWeb_CheckUpGrupos WHERE Designacao = 'RA Travões';" +
                "DELETE FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAI';" +
                "INSERT INTO tbWeb_CheckUpGrupos (Designacao, Ativo) VALUES ('RA Travões', 1)");
            var (grupo, novo, lista, alterado, recusa, apagado, linhas) = AspNet.Executa(() =>
            {
                int idGrupo = new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(0).Single(g => g.Designacao == "RA Travões").Id;
                var logic = new tbWeb_CheckUpItem_Logic();
                int id = logic.AdicionaRegisto(new tbWeb_CheckUpItem_Model { IdGrupo = 9601, Designacao = "Pastilhas", Ativo = true }, out string m1);
                new tbWeb_DocumentoCheckUpLin_Logic().AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model
                { DocNumero = 1, DocTipo = "RAI", IdCheckUpItem = id, Valor1 = 2, Valor2 = "gastas", DataCriacao = DateTime.Now, DataAlteracao = DateTime.Now }, out _);
                var item = logic.DevolveRegistos(id, 0).Single();
                item.Designacao = "Discos";
                bool alt = logic.AlteraRegisto(item, out string m2);
                bool rec = logic.AlteraRegisto(new tbWeb_CheckUpItem_Model { Id = -1, Designacao = "x" }, out string m3);
                string nomes = string.Join(";", logic.DevolveRegistos(0, 9601).Select(i => i.Designacao));
                bool apa = logic.ApagaRegisto(id, out string m4);
                return (new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(idGrupo).Single().Designacao, id > 0,
                    nomes,
                    alt, rec + ":" + m3, apa, new tbWeb_DocumentoCheckUpLin_Logic().DevolveRegistos(1, "RAI", 0).Count);
            });
            Assert.Equal("RA Travões", grupo);
            Assert.True(novo);
            Assert.Equal("Discos", lista);
            Assert.True(alterado);
            Assert.Equal("False:Item não encontrado", recusa);
            Assert.True(apagado);
            Assert.Equal(0, linhas);
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601")));
        }
    }
}
