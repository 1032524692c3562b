/*
 * Stores and lists client quote requests in tbWeb_Orcamentos over the Gestoc connection read when
 * each instance is built. Reads use SELECT *, so the model's properties follow the table's column
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class OrcamentosDal
    {
        private readonly string con = Ligacao.Gestoc();

        /// <summary>
        /// saiMensagem is ref, but Escreve overwrites it, so the caller's value is never read. The
        /// date comes from NOW().
        /// </summary>
        public bool AdicionaRegisto(OrcamentosModel model, ref string saiMensagem)
        {
            return BaseDados.Escreve(con, @"INSERT INTO tbWeb_Orcamentos (IdCliente, Matricula, Descricao, Data, IdEstado, UtilizadorCriacao)
                VALUES (@IdCliente, @Matricula, @Descricao, NOW(), @IdEstado, @UtilizadorCriacao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlterarRegisto(OrcamentosModel model, out string saiMensagem)
        {
            // The client, date and creating user are left as inserted.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Orcamentos SET Matricula = @Matricula, Descricao = @Descricao, IdEstado = @IdEstado WHERE Id = @Id",
                BaseDados.Parametros(model), out saiMensagem, "Orçamento não existe!");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Orcamentos WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Orçamento não existe!");
        }

        public OrcamentosModel DevolveRegistoId(int id)
        {
            return BaseDados.DevolveLista<OrcamentosModel>(con, "SELECT * FROM tbWeb_Orcamentos WHERE Id = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        public List<OrcamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos, int idCliente, out int totalRegistos)
        {
            // An idCliente of 0 means every client and an empty plate means no plate filter;
            // otherwise the plate matches anywhere in the column.
            const string filtro = "WHERE (@idCliente = 0 OR IdCliente = @idCliente) AND (@matricula = '' OR Matricula LIKE CONCAT('%', @matricula, '%')) ";
            var parametros = BaseDados.Parametros(("idCliente", idCliente), ("matricula", matricula ?? ""));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Orcamentos " + filtro, parametros));
            // The count above ran before Paginacao, with the filter alone. Id orders quotes that
            // share the same date.
            return BaseDados.DevolveLista<OrcamentosModel>(con, "SELECT * FROM tbWeb_Orcamentos " + filtro + "ORDER BY Data DESC, Id DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }
    }
}
