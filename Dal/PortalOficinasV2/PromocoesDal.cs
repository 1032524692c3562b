/*
 * Keeps promotions in tbWeb_Promocoes and reads their file records from tbWeb_Promocoes_Conteudo
 * over the Gestoc connection read at construction. Both listings go through Devolve with their own
 * WHERE clause, which it uses first for a count and then for one page, so totalRegistos always
 * matches the list's filter. Deleting a promotion also removes its file rows in the same command.
 */
using System;
using System.Collections.Generic;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class PromocoesDal
    {
        private const string Selecao = "SELECT inCodigo AS Id, teDescricao AS Descricao, dhDataInicio AS DataInicio, dhDataFim AS DataFim FROM tbWeb_Promocoes ";
        private readonly string con = Ligacao.Gestoc();

        /// <summary>
        /// Every promotion, or only the one with the given id (0 for all).
        /// </summary>
        public List<PromocoesModel> DevolveTodos(int pagina, int numeroRegistos, int id, out int totalRegistos)
        {
            return Devolve("WHERE (@id = 0 OR inCodigo = @id) ", pagina, numeroRegistos, id, out totalRegistos);
        }

        /// <summary>
        /// The promotions running today.
        /// </summary>
        public List<PromocoesModel> DevolveAtivas(int pagina, int numeroRegistos, int id, out int totalRegistos)
        {
            // NOW() is the database server's clock, and BETWEEN includes both the start and the
            // end date.
            return Devolve("WHERE (@id = 0 OR inCodigo = @id) AND NOW() BETWEEN dhDataInicio AND dhDataFim ", pagina, numeroRegistos, id, out totalRegistos);
        }

        /// <summary>
        /// filtro must start with WHERE and end with a space, since it sits between the table or
        /// selection and ORDER BY.
        /// </summary>
        private List<PromocoesModel> Devolve(string filtro, int pagina, int numeroRegistos, int id, out int totalRegistos)
        {
            var parametros = BaseDados.Parametros(("id", id));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Promocoes " + filtro, parametros));
            return BaseDados.DevolveLista<PromocoesModel>(con, Selecao + filtro + "ORDER BY dhDataInicio DESC, inCodigo DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<PromocoesFicheiroModel> DevolveFicheiros(int id)
        {
            // Only the stored path is returned, in inCodigo order.
            return BaseDados.DevolveLista<PromocoesFicheiroModel>(con, "SELECT teCaminho AS Ficheiro FROM tbWeb_Promocoes_Conteudo WHERE inPromocao = @id ORDER BY inCodigo", BaseDados.Parametros(("id", id)));
        }

        public bool AdicionaRegisto(PromocoesModel model, out int idPromocao, out string saiMensagem)
        {
            // The new promotion's id comes back through idPromocao.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Promocoes (teDescricao, dhDataInicio, dhDataFim) VALUES (@Descricao, @DataInicio, @DataFim)", BaseDados.Parametros(model), out idPromocao, out saiMensagem);
        }

        public bool AlterarRegisto(PromocoesModel model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_Promocoes SET teDescricao = @Descricao, dhDataInicio = @DataInicio, dhDataFim = @DataFim WHERE inCodigo = @Id",
                BaseDados.Parametros(model), out saiMensagem, "Promoção não existe!");
        }

        /// <summary>
        /// Removes the promotion with its files' records.
        /// </summary>
        public bool ApagaRegisto(PromocoesModel model, out string saiMensagem)
        {
            // The file rows go first, then the promotion, both matched by the model's Id in one
            // call to Escreve.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Promocoes_Conteudo WHERE inPromocao = @Id; DELETE FROM tbWeb_Promocoes WHERE inCodigo = @Id",
                BaseDados.Parametros(model), out saiMensagem, "Promoção não existe!");
        }
    }
}
