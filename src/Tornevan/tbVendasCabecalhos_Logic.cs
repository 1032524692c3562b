/*
 * Reads sales headers through tbVendasCabecalhos_Dal, which is built from a connection string
 * either taken from configuration key "Global_ConnectionGestoc" or passed in. It lists the headers
 * returned by DevolveDocumentosIntegrar and checks whether a document of a given type exists, both
 * straight from the DAL.
 */
using Model.Tornevan;
using System.Collections.Generic;

namespace Logic.Tornevan
{
    public class tbVendasCabecalhos_Logic
    {
        #region Declarações
        private Dal.Tornevan.tbVendasCabecalhos_Dal tbVendasCabecalhosDal;
        private readonly GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();


        /// <summary>
        /// Both constructors set this field before building the DAL, so it holds the connection
        /// string the instance uses.
        /// </summary>
        private string con = "";
        #endregion

        public tbVendasCabecalhos_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

            tbVendasCabecalhosDal = new Dal.Tornevan.tbVendasCabecalhos_Dal(con);
        }

        public tbVendasCabecalhos_Logic(string con)
        {
            this.con = con;

            tbVendasCabecalhosDal = new Dal.Tornevan.tbVendasCabecalhos_Dal(con);
        }

        #region Devolve
        public List<tbVendasCabecalhos_Model> DevolveDocumentosIntegrar()
        {
            return tbVendasCabecalhosDal.DevolveDocumentosIntegrar();
        }

        /// <summary>
        /// Returns the DAL's answer for the given document type and document, unchanged.
        /// </summary>
        public bool VerificaExite(string tipoDocumento, string documento)
        {
            return tbVendasCabecalhosDal.VerificaExite(tipoDocumento, documento);
        }

        #endregion
    }
}
