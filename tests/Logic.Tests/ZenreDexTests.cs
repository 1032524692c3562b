using System;
using System.Linq;
using ZenreDex.Dal.Model.ZenreDex.Campanhas;
using ZenreDex.Dal.Repository.ZenreDex.Movimentos;
using Xunit;

namespace Logic.Tests
{
    public class ZenreDexTests
    {
        [Fact]
        public void CampanhaDoMembroCriadaAlteradaEApagada()
        {
            BaseDados.Executa("portaloficinas", "DELETE FROM tbCampanhas WHERE IdMembro = 9901");
            var (id, imagem, titulo, total, apagado, msgDesconhecida, imagemRelida) = AspNet.Executa(() =>
            {
                var logic = new CampanhasLogic();
                logic.AdicionaRegisto(new CampanhasModel { IdMembro = 9901, Titulo = "Pneus", Imagem = "pneus.jpg", DataInicio = new DateTime(2026, 1, 1), DataFim = new DateTime(2026, 1, 31) }, out string m, out int novo);
                var modelo = logic.DevolveRegistoPeloId(novo);
                string img = modelo.Imagem;
                modelo.Titulo = "Pneus de inverno";
                modelo.Imagem = "pneus.jpg";
                logic.AlteraRegisto(modelo, out m, out int _);
                logic.AlteraRegisto(logic.DevolveRegistoPeloId(novo), out m, out int _);
                string relida = logic.DevolveRegistoPeloId(novo).Imagem;
                var lista = logic.DevolveTodos(9901);
                bool ok = logic.ApagaRegisto(novo, out m, out int _);
                logic.ApagaRegisto(novo, out string msg, out int _);
                return (novo, img, lista.Single().Titulo, lista.Count, ok, msg, relida);
            });
            Assert.True(id > 0);
            Assert.Equal("/Imagens/Campanhas/pneus.jpg", imagem);
            Assert.Equal("/Imagens/Campanhas/pneus.jpg", imagemRelida);
            Assert.Equal("Pneus de inverno", titulo);
            Assert.Equal(1, total);
            Assert.True(apagado);
            Assert.Equal("Registo não encontrado.", msgDesconhecida);
            Assert.Equal(0L, BaseDados.Escalar("portaloficinas", "SELECT COUNT(*) FROM tbCampanhas WHERE IdMembro = 9901"));
        }
    }
}
