/*
 * Lists dossiers through an external SQL file and adds new ones to tbDossier, each call going
 * through BaseDados.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbDossier_Dal
    {
        private readonly string con;

        public tbDossier_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, number 0 and empty texts filter nothing.
        /// </summary>
        public List<tbDossier_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, string teMatricula, string ficheiroSql)
        {
            // A null document type or a null teMatricula becomes the empty string, which is the
            // SQL file's no-filter case.
            return BaseDados.DevolveLista<tbDossier_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inDocumento_Numero", inDocumento_Numero), ("teMatricula", teMatricula ?? "")));
        }

        /// <summary>
        /// The new dossier's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbDossier_Model modelo, out string saiMensagem)
        {
            // Only teMatricula, teDocumento_Tipo, inDocumento_Numero and dhData are written. The
            // code comes from the database through saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbDossier (teMatricula, teDocumento_Tipo, inDocumento_Numero, dhData) VALUES (@teMatricula, @teDocumento_Tipo, @inDocumento_Numero, @dhData)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
