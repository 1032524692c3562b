/*
 * Reads tbIntegracao_Documentos rows for one integration document, keeping only the lines it
 * brought into a given lines table. Each public method fixes the table name and calls Linhas,
 * which runs a single parameterized query. The sales methods return whole rows, and the purchase
 * methods return only the line numbers. Rows come ordered by document type, number and line, so
 * those number lists follow the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Model.BravaTro;

namespace Dal.BravaTro
{
    /// <summary>
    /// The lines that an integration document brought into each lines table (tbIntegracao_Documentos).
    /// </summary>
    public class IntegracaoDocumentos_Dal
    {
        private readonly string con;

        public IntegracaoDocumentos_Dal(string con)
        {
            this.con = con;
        }

        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return Linhas("tbVendas_Linhas", tipoDocIntegracao, nrDocIntegracao);
        }

        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasGuiasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return Linhas("tbVendas_Guias_Linhas", tipoDocIntegracao, nrDocIntegracao);
        }

        public List<IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasEncomendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return Linhas("tbVendas_Encomendas_Linhas", tipoDocIntegracao, nrDocIntegracao);
        }

        public List<int> DevolveLinhasComprasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            // Line numbers only, in the query's order. A number repeats if lines from several
            // documents share it.
            return Linhas("tbCompras_Linhas", tipoDocIntegracao, nrDocIntegracao).Select(l => l.inLinha).ToList();
        }

        public List<int> DevolveLinhasComprasGuiasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return Linhas("tbCompras_Guias_Linhas", tipoDocIntegracao, nrDocIntegracao).Select(l => l.inLinha).ToList();
        }

        public List<int> DevolveLinhasComprasEncomendasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return Linhas("tbCompras_Encomendas_Linhas", tipoDocIntegracao, nrDocIntegracao).Select(l => l.inLinha).ToList();
        }

        /// <summary>
        /// The table name is bound as a parameter value, not spliced into the SQL. A null type is
        /// sent as "", so it matches only rows stored with an empty type. No match gives an empty
        /// list.
        /// </summary>
        private List<IntegracaoDocumentos_Model> Linhas(string tabela, string tipoDocIntegracao, int nrDocIntegracao)
        {
            return BaseDados.DevolveLista<IntegracaoDocumentos_Model>(con,
                "SELECT teDocumento_Tipo_Integracao, inDocumento_Numero_Integracao, teDocumento_Tipo, inDocumento_Numero, inLinha " +
                "FROM tbIntegracao_Documentos WHERE teTabela = @tabela AND teDocumento_Tipo_Integracao = @tipo AND inDocumento_Numero_Integracao = @numero " +
                "ORDER BY teDocumento_Tipo, inDocumento_Numero, inLinha",
                BaseDados.Parametros(("tabela", tabela), ("tipo", tipoDocIntegracao ?? ""), ("numero", nrDocIntegracao)));
        }
    }
}
