/*
 * Sums net sales totals for one calendar day, grouped by document type.
 */
using System;
using System.Collections.Generic;
using Model.Notificacoes;

namespace Dal.Notificacoes
{
    public class VendasDal
    {
        private readonly string con;

        public VendasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The day's sales totals per document type.
        /// </summary>
        public List<VendasDocumentoModel> DevolveVendasDocumento(DateTime data)
        {
            // The range runs from DATE(@data) up to, but not including, the next midnight, so the
            // time part of data is ignored. For example, an afternoon value still covers the whole
            // day. A type with no description row falls back to its own code.
            return BaseDados.DevolveLista<VendasDocumentoModel>(con,
                "SELECT c.teDocumento_Tipo AS teCodigo, IFNULL(d.teDescricao, c.teDocumento_Tipo) AS teDescricao, SUM(c.moTotal_Liquido) AS Total " +
                "FROM tbVendas_Cabecalhos c LEFT JOIN tbCCCliDocumentos d ON d.teCodigo = c.teDocumento_Tipo " +
                "WHERE c.dhData_Emissao >= DATE(@data) AND c.dhData_Emissao < DATE(@data) + INTERVAL 1 DAY " +
                "GROUP BY c.teDocumento_Tipo, d.teDescricao ORDER BY c.teDocumento_Tipo",
                BaseDados.Parametros(("data", data)));
        }
    }
}
