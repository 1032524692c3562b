/*
 * Reads, adds and deletes the content records of vehicle proposals, each holding a path tied to a
 * proposal number and document type. Reads run a query from an SQL file with three filters. The
 * insert names its five columns and returns the new record number, and deletes go by inRegisto.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViatura_Propostas_Conteudo_Dal
    {
        private readonly string con;

        public tbViatura_Propostas_Conteudo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Record 0, number 0 and an empty type filter nothing.
        /// </summary>
        public List<tbViatura_Propostas_Conteudo_Model> DevolveRegistos(int inRegisto, int inDocumento_Numero_Proposta, string teDocumento_Tipo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbViatura_Propostas_Conteudo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inRegisto", inRegisto), ("inDocumento_Numero_Proposta", inDocumento_Numero_Proposta), ("teDocumento_Tipo", teDocumento_Tipo ?? "")));
        }

        /// <summary>
        /// The new inRegisto, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbViatura_Propostas_Conteudo_Model modelo, out string saiMensagem)
        {
            // The bool that EscreveNovo returns is not used, so the caller learns of a failure
            // only through saiId and saiMensagem. inRegisto is not among the inserted columns.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViatura_Propostas_Conteudo (inDocumento_Numero_Proposta, teDocumento_Tipo, teCaminho, dhData_Criacao, byOperador) VALUES (@inDocumento_Numero_Proposta, @teDocumento_Tipo, @teCaminho, @dhData_Criacao, @byOperador)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool ApagaRegisto(int inRegisto, out string saiMensagem)
        {
            // Deletes by inRegisto alone, whatever proposal the record belongs to.
            return BaseDados.Escreve(con, "DELETE FROM tbViatura_Propostas_Conteudo WHERE inRegisto = @inRegisto", BaseDados.Parametros(("inRegisto", inRegisto)), out saiMensagem,
                "Registo inexistente: " + inRegisto);
        }
    }
}
