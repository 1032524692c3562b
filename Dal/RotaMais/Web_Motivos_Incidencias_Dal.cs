/*
 * Reads and adds incident reasons in tbWeb_Motivos_Incidencias, on the connection string given at
 * construction, with the read's SQL loaded from a file.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Motivos_Incidencias_Dal
    {
        private readonly string con;

        public Web_Motivos_Incidencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 gives every reason.
        /// </summary>
        public List<Web_Motivos_Incidencias_Model> DevolveRegistos(int inRegisto, string ficheiroSql)
        {
            // The inRegisto argument is sent under the name inCodigo.
            return BaseDados.DevolveLista<Web_Motivos_Incidencias_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inRegisto)));
        }

        /// <summary>
        /// The new reason's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Motivos_Incidencias_Model model, out string saiMensagem)
        {
            // Only teDescricao is inserted; the new code comes back through saiId and is returned
            // as is.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Motivos_Incidencias (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
