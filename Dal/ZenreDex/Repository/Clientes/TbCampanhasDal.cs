/*
 * Implements ITbCampanhasDal on tbCampanhas, using the connection string given at construction.
 * Reads map SELECT * rows onto TbCampanhas, and writes go through BaseDados, which reports the
 * outcome and a message.
 */
using System.Collections.Generic;
using System.Linq;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;

namespace ZenreDex.Dal.Repository.ZenreDex.Clientes
{
    public class TbCampanhasDal : ITbCampanhasDal
    {
        private readonly string con;

        public TbCampanhasDal(string con)
        {
            this.con = con;
        }

        public List<TbCampanhas> DevolveTodos(int idMembro)
        {
            // Orders by newest start date first, then by Id to settle ties.
            return BaseDados.DevolveLista<TbCampanhas>(con, "SELECT * FROM tbCampanhas WHERE IdMembro = @idMembro ORDER BY DataInicio DESC, Id", BaseDados.Parametros(("idMembro", idMembro)));
        }

        public TbCampanhas DevolveRegistoPeloId(int id)
        {
            // Returns null when no campaign has the id.
            return BaseDados.DevolveLista<TbCampanhas>(con, "SELECT * FROM tbCampanhas WHERE Id = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        public bool AdicionaRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId)
        {
            // Id is not in the column list; the new one comes back from EscreveNovo through saiId.
            return BaseDados.EscreveNovo(con, @"INSERT INTO tbCampanhas (IdMembro, Titulo, SubTitulo, Descricao, DataInicio, DataFim, Imagem, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao)
                VALUES (@IdMembro, @Titulo, @SubTitulo, @Descricao, @DataInicio, @DataFim, @Imagem, @Ativo, @UtilizadorCriacao, @UtilizadorAlteracao, @DataCriacao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId)
        {
            // saiId is set before the write, so the caller gets modelo.Id even when the update
            // fails.
            saiId = modelo.Id;
            // UtilizadorCriacao and DataCriacao are not written, so they keep the values set on
            // insert.
            return BaseDados.Escreve(con, @"UPDATE tbCampanhas SET IdMembro = @IdMembro, Titulo = @Titulo, SubTitulo = @SubTitulo, Descricao = @Descricao, DataInicio = @DataInicio, DataFim = @DataFim,
                Imagem = @Imagem, Ativo = @Ativo, UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = @DataAlteracao WHERE Id = @Id", BaseDados.Parametros(modelo), out saiMensagem, "Registo não encontrado.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            // As in AlteraRegisto, saiId echoes the given id whatever the outcome.
            saiId = id;
            return BaseDados.Escreve(con, "DELETE FROM tbCampanhas WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo não encontrado.");
        }
    }
}
