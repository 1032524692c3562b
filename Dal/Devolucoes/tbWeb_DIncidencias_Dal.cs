/*
 * Reads and writes incidents in tbWeb_DIncidencias and ranks the articles and brands that gather
 * the most of them. Seleccao is the shared column list, which the paged search and the
 * per-supplier list extend with their own WHERE. The search counts all matches with a COUNT(*)
 * around its SQL before reading one page. Inserts return the new Id through BaseDados.EscreveNovo,
 * and both insert and update take their timestamps from the database's NOW() rather than from the
 * model.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DIncidencias_Dal
    {
        private readonly string con;

        /// <summary>
        /// Ends with a space so a WHERE clause can follow directly.
        /// </summary>
        private const string Seleccao = "SELECT Id, TipoIncidencia, Motivo, Estado, Cliente, Fornecedor, TipoDocumento, NumeroDocumento, IdArtigo, Referencia, Quantidade, " +
            "Observacoes, DataCriacao, UtilizadorCriacao, DataAlteracao, UtilizadorAlteracao FROM tbWeb_DIncidencias ";

        public tbWeb_DIncidencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// 0, an empty text and DateTime.MinValue filter nothing; the reference matches in part and the dates are days of
        /// creation (both included). Newest first; totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbWeb_DIncidencias_Model> DevolveRegistos(int id, int tipoIncidencia, int numeroDocumento, string tipoDocumento, string referencia, int estado, int motivo, int cliente,
            DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // The end date counts as a whole day: dataFim is cut to midnight and rows must fall
            // before the next midnight. An incident created at 18:00 on that day still counts,
            // while one at 00:00 the day after does not. The start date, also cut to midnight,
            // includes its own day from 00:00.
            string sql = Seleccao + "WHERE (@id = 0 OR Id = @id) AND (@tipoIncidencia = 0 OR TipoIncidencia = @tipoIncidencia) AND (@numeroDocumento = 0 OR NumeroDocumento = @numeroDocumento) " +
                "AND (@tipoDocumento = '' OR TipoDocumento = @tipoDocumento) AND (@referencia = '' OR Referencia LIKE CONCAT('%', @referencia, '%')) AND (@estado = 0 OR Estado = @estado) " +
                "AND (@motivo = 0 OR Motivo = @motivo) AND (@cliente = 0 OR Cliente = @cliente) AND (@dataIni IS NULL OR DataCriacao >= @dataIni) " +
                "AND (@dataFim IS NULL OR DataCriacao < @dataFim + INTERVAL 1 DAY) ORDER BY Id DESC LIMIT @inicio, @numeroRegistos";
            // Null values for the two text filters become "", so the empty tests apply.
            // DateTime.MinValue for either date becomes NULL, which turns that bound off.
            var parametros = BaseDados.Parametros(("id", id), ("tipoIncidencia", tipoIncidencia), ("numeroDocumento", numeroDocumento), ("tipoDocumento", tipoDocumento ?? ""),
                ("referencia", referencia ?? ""), ("estado", estado), ("motivo", motivo), ("cliente", cliente),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni.Date), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim.Date));
            // The total is counted on a copy of the parameters with null paging, so parametros
            // keeps the page's own values.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DIncidencias_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public bool NovaIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem, out int idIncidencia)
        {
            // DataCriacao and DataAlteracao are set by NOW(), so any dates on the model are
            // ignored; the new row's Id comes back in idIncidencia.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_DIncidencias (TipoIncidencia, Motivo, Estado, Cliente, Fornecedor, TipoDocumento, NumeroDocumento, IdArtigo, Referencia, " +
                "Quantidade, Observacoes, DataCriacao, UtilizadorCriacao, DataAlteracao, UtilizadorAlteracao) VALUES (@TipoIncidencia, @Motivo, @Estado, @Cliente, @Fornecedor, " +
                "@TipoDocumento, @NumeroDocumento, @IdArtigo, @Referencia, @Quantidade, @Observacoes, NOW(), @UtilizadorCriacao, NOW(), @UtilizadorAlteracao)",
                BaseDados.Parametros(model), out idIncidencia, out saiMensagem);
        }

        public bool AlteraIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem)
        {
            // Creation date and user are not in the SET list, so they keep their first values,
            // while DataAlteracao becomes NOW().
            return BaseDados.Escreve(con, "UPDATE tbWeb_DIncidencias SET TipoIncidencia = @TipoIncidencia, Motivo = @Motivo, Estado = @Estado, Cliente = @Cliente, Fornecedor = @Fornecedor, " +
                "TipoDocumento = @TipoDocumento, NumeroDocumento = @NumeroDocumento, IdArtigo = @IdArtigo, Referencia = @Referencia, Quantidade = @Quantidade, Observacoes = @Observacoes, " +
                "DataAlteracao = NOW(), UtilizadorAlteracao = @UtilizadorAlteracao WHERE Id = @Id", BaseDados.Parametros(model), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaIncidencia(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DIncidencias WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }

        /// <summary>
        /// The ten articles with most incidents, most first.
        /// </summary>
        public List<IncidenciasTopArtigosModel> DevolveTop10ArtigosIncidentes()
        {
            // The inner JOIN leaves out incidents whose article is not in tbArtigos; ties in the
            // count go to the lower IdArtigo.
            return BaseDados.DevolveLista<IncidenciasTopArtigosModel>(con, "SELECT i.IdArtigo, a.teDesignacao AS DescricaoArtigo, COUNT(*) AS Incidencias FROM tbWeb_DIncidencias i " +
                "JOIN tbArtigos a ON a.inNumero = i.IdArtigo GROUP BY i.IdArtigo, a.teDesignacao ORDER BY Incidencias DESC, i.IdArtigo LIMIT 10");
        }

        /// <summary>
        /// The ten brands (of the incidents' articles) with most incidents, most first.
        /// </summary>
        public List<IncidenciasTopMarcasModel> DevolveTop10MarcasIncidentes()
        {
            // An incident counts toward a brand only when both its article row and that article's
            // brand row exist; ties go to the lower brand code.
            return BaseDados.DevolveLista<IncidenciasTopMarcasModel>(con, "SELECT m.inCodigo AS IdMarca, m.teDescricao AS DescricaoMarca, COUNT(*) AS Incidencias FROM tbWeb_DIncidencias i " +
                "JOIN tbArtigos a ON a.inNumero = i.IdArtigo JOIN tbMarcas m ON m.inCodigo = a.inMarca GROUP BY m.inCodigo, m.teDescricao ORDER BY Incidencias DESC, m.inCodigo LIMIT 10");
        }

        /// <summary>
        /// The supplier's incidents, of one document type (empty for all).
        /// </summary>
        public List<tbWeb_DIncidencias_Model> DevolvePreDevolucoesFornecedor(int idFornecedor, string tipoDocumento)
        {
            // Unlike the search, idFornecedor 0 is not a wildcard here: it matches only incidents
            // whose Fornecedor is 0. No paging is applied.
            return BaseDados.DevolveLista<tbWeb_DIncidencias_Model>(con, Seleccao + "WHERE Fornecedor = @idFornecedor AND (@tipoDocumento = '' OR TipoDocumento = @tipoDocumento) ORDER BY Id",
                BaseDados.Parametros(("idFornecedor", idFornecedor), ("tipoDocumento", tipoDocumento ?? "")));
        }
    }
}
