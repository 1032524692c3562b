/*
 * Reads and updates the documents assigned to a route's client, keyed by inCodigo. The read passes
 * its filters under the parameter names the SQL file uses, with the document types joined into one
 * comma-separated text.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Rota_Cliente_Documento_Dal
    {
        private readonly string con;

        public Rota_Cliente_Documento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zero (or an empty list of types) filters nothing.
        /// </summary>
        public List<Rota_Cliente_Documentos_Model> DevolveRegistos(int numeroDocumento, List<string> tipoDocumentos, int byFilial, int inRota, int inEstado, int inCliente, string ficheiroSql)
        {
            // numeroDocumento is sent as inDocumento_Numero. Types ["FT","GR"] become "FT,GR", and
            // a null list becomes "".
            return BaseDados.DevolveLista<Rota_Cliente_Documentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inDocumento_Numero", numeroDocumento), ("tiposDocumento", string.Join(",", tipoDocumentos ?? new List<string>())),
                    ("byFilial", byFilial), ("inRota", inRota), ("inEstado", inEstado), ("inCliente", inCliente)));
        }

        public bool AlteraRegisto(Rota_Cliente_Documentos_Model model, out string saiMensagem)
        {
            // Every column except inCodigo is overwritten from the model.
            return BaseDados.Escreve(con, "UPDATE tbRota_Cliente_Documentos SET inRota = @inRota, byFilial = @byFilial, inCliente = @inCliente, teDocumento_Tipo = @teDocumento_Tipo, " +
                "inDocumento_Numero = @inDocumento_Numero, inEstado = @inEstado WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "O documento da rota não existe.");
        }
    }
}
