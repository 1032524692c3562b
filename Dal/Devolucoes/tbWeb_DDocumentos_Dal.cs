using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    /// <summary>
    /// The client's sales documents (tbVendas_Cabecalhos) that a return can name.
    /// </summary>
    public class tbWeb_DDocumentos_Dal
    {
        private readonly string con;

        public tbWeb_DDocumentos_Dal(string con)
        {
            this.con = con;
        }

        private List<tbWeb_DDocumentos_Model> Devolve(string filtroQuery, List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente, string requisicao)
        {
            return BaseDados.DevolveLista<tbWeb_DDocumentos_Model>(con, "SELECT teDocumento_Tipo AS TipoDocumento, inDocumento_Numero AS NumeroDocumento, dhData_Emissao AS DataEmissao, " +
                "teRequisicao AS Requisicao FROM tbVendas_Cabecalhos WHERE (@idCliente = 0 OR inEntidade = @idCliente) AND (@tipos = '' OR FIND_IN_SET(teDocumento_Tipo, @tipos) > 0) " +
                "AND (@tipoDocumento = '' OR teDocumento_Tipo = @tipoDocumento) AND (@query = '' OR " + filtroQuery + ") AND (@data IS NULL OR dhData_Emissao >= @data) " +
                "AND (@requisicao = '' OR teRequisicao LIKE CONCAT('%', @requisicao, '%')) ORDER BY dhData_Emissao DESC, teDocumento_Tipo, inDocumento_Numero DESC",
                BaseDados.Parametros(("idCliente", idCliente), ("tipos", string.Join(",", tipoDocumentos ?? new List<string>())), ("tipoDocumento", tipoDocumento ?? ""),
                    ("query", query ?? ""), ("data", data == DateTime.MinValue ? (object)null : data.Date), ("requisicao", requisicao ?? "")));
        }

        /// <summary>
        /// The types listed in tipoDocumentos (all when empty), the text query within "type number", issued on or after
        /// data (DateTime.MinValue for any), the client's requisition in part; client 0 and empty texts filter nothing.
        /// </summary>
        public List<tbWeb_DDocumentos_Model> DevolveRegistos(List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente, string requisicao)
        {
            return Devolve("CONCAT(teDocumento_Tipo, ' ', inDocumento_Numero) LIKE CONCAT('%', @query, '%')", tipoDocumentos, query, tipoDocumento, data, idCliente, requisicao);
        }

        /// <summary>
        /// As DevolveRegistos, with the query as the start of the document number.
        /// </summary>
        public List<tbWeb_DDocumentos_Model> DevolveRegistos_ByNumeroDocumento(List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente)
        {
            return Devolve("CAST(inDocumento_Numero AS CHAR) LIKE CONCAT(@query, '%')", tipoDocumentos, query, tipoDocumento, data, idCliente, "");
        }
    }
}
