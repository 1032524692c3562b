/*
 * Forwards document-integration queries to IntegracaoDocumentos_Dal and returns its results
 * unchanged, adding no checks, caching or transformation of its own. Each instance owns one Dal,
 * built in the constructor from a connection string the caller passes or from the
 * "Global_ConnectionGestoc" setting read through Configuracoes_Logic. Every query takes the same
 * pair of inputs, a document type text and a document number. Three queries return lists of
 * IntegracaoDocumentos_Model and three return lists of integers.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Dal.BravaTro;
using Model.BravaTro;

namespace Logic.BravaTro
{
    public class IntegracaoDocumentos_Logic
    {
        /// <summary>
        /// Set by either constructor and used by every query; nothing reassigns it afterwards.
        /// </summary>
        IntegracaoDocumentos_Dal integracaoDocumentos_Dal;
        public IntegracaoDocumentos_Logic()
        {
            // Reads the setting on each construction, so every new instance does its own
            // configuration lookup before any query can run.
            integracaoDocumentos_Dal = new IntegracaoDocumentos_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }
        /// <summary>
        /// Lets a caller reuse a connection string it already holds and skip the configuration
        /// lookup.
        /// </summary>
        public IntegracaoDocumentos_Logic(string con)
        {
            integracaoDocumentos_Dal = new IntegracaoDocumentos_Dal(con);
        }

        public List<Model.BravaTro.IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveDocumentosIntegradosVendasLinhas(tipoDocIntegracao, nrDocIntegracao);
        }

        public List<Model.BravaTro.IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasGuiasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveDocumentosIntegradosVendasGuiasLinhas(tipoDocIntegracao, nrDocIntegracao);
        }

        public List<Model.BravaTro.IntegracaoDocumentos_Model> DevolveDocumentosIntegradosVendasEncomendasLinhas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveDocumentosIntegradosVendasEncomendasLinhas(tipoDocIntegracao, nrDocIntegracao);
        }

        public List<int> DevolveLinhasComprasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveLinhasComprasLinhasIntegradasVendas(tipoDocIntegracao, nrDocIntegracao);
        }

        public List<int> DevolveLinhasComprasGuiasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveLinhasComprasGuiasLinhasIntegradasVendas(tipoDocIntegracao, nrDocIntegracao);
        }

        public List<int> DevolveLinhasComprasEncomendasLinhasIntegradasVendas(string tipoDocIntegracao, int nrDocIntegracao)
        {
            return integracaoDocumentos_Dal.DevolveLinhasComprasEncomendasLinhasIntegradasVendas(tipoDocIntegracao, nrDocIntegracao);
        }
    }
}
