using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbDocumentos_Serie_Dal
    {
        private readonly string con;

        public tbDocumentos_Serie_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The series of a document type for an entity type (Clientes, Fornecedores) and branch, or null.
        /// </summary>
        public tbDocumentos_Serie_Model DevolveSerieDocumento(string tipoEntidade, string tipoDocumento, int byFilial)
        {
            return BaseDados.DevolveLista<tbDocumentos_Serie_Model>(con,
                "SELECT inCodigo, teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador FROM tbDocumentos_Serie " +
                "WHERE teTipo_Entidade = @tipoEntidade AND teDocumento_Tipo = @tipoDocumento AND byFilial = @byFilial",
                BaseDados.Parametros(("tipoEntidade", tipoEntidade), ("tipoDocumento", tipoDocumento), ("byFilial", byFilial))).FirstOrDefault();
        }

        /// <summary>
        /// Saves the series and its counter; false with the reason when no series has that code.
        /// </summary>
        public bool AlteraRegisto(tbDocumentos_Serie_Model modelo, out string saiMensagem)
        {
            try
            {
                if (BaseDados.Executa(con, "UPDATE tbDocumentos_Serie SET teSerie = @teSerie, teCodigo_Unico_Validacao = @teCodigo_Unico_Validacao, " +
                    "inNumerador = @inNumerador WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo)) == 0)
                {
                    saiMensagem = "Série de documento inexistente.";
                    return false;
                }
                saiMensagem = "";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }
    }
}
