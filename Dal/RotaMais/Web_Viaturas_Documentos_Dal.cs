/*
 * Reads, adds and updates the documents carried on a vehicle movement; each has a type, a number
 * and a delivered flag, and rows are keyed by inCodigo.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Viaturas_Documentos_Dal
    {
        private readonly string con;

        public Web_Viaturas_Documentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// By code and by vehicle movement; 0 filters nothing.
        /// </summary>
        public List<Web_Viatura_Documentos_Model> DevolveRegistos(int inCodigo, int byRegisto_Viatura, string ficheiroSql)
        {
            // byRegisto_Viatura is sent under the name inRegisto_Viatura.
            return BaseDados.DevolveLista<Web_Viatura_Documentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inRegisto_Viatura", byRegisto_Viatura)));
        }

        /// <summary>
        /// The new document's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viatura_Documentos_Model model, out string saiMensagem)
        {
            // The new row is tied to its movement through inRegisto_Viatura, and its new code
            // comes back through saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Viaturas_Documentos (inRegisto_Viatura, teDocumento_Tipo, inDocumento_Numero, loEntregue) " +
                "VALUES (@inRegisto_Viatura, @teDocumento_Tipo, @inDocumento_Numero, @loEntregue)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(Web_Viatura_Documentos_Model model, out string saiMensagem)
        {
            // Overwrites every column except inCodigo, so a document can be moved to another
            // movement or marked as delivered.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Viaturas_Documentos SET inRegisto_Viatura = @inRegisto_Viatura, teDocumento_Tipo = @teDocumento_Tipo, " +
                "inDocumento_Numero = @inDocumento_Numero, loEntregue = @loEntregue WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "O documento da viatura não existe.");
        }
    }
}
