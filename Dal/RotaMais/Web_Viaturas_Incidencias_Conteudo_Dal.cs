/*
 * Reads and adds content entries attached to a vehicle incident, each with a designation and a
 * path, on the connection string given at construction.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Viaturas_Incidencias_Conteudo_Dal
    {
        private readonly string con;

        public Web_Viaturas_Incidencias_Conteudo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// By content code and by incident; 0 filters nothing.
        /// </summary>
        public List<Web_Viaturas_Incidencias_Conteudo_Model> DevolveRegistos(int inRegisto, int inIncidencia, string ficheiroSql)
        {
            // inRegisto is sent under the name inCodigo, and inIncidencia under its own name.
            return BaseDados.DevolveLista<Web_Viaturas_Incidencias_Conteudo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inRegisto), ("inIncidencia", inIncidencia)));
        }

        /// <summary>
        /// The new content's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Incidencias_Conteudo_Model model, out string saiMensagem)
        {
            // The row is tied to its incident by inIncidencia, and the new code returns through
            // saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Incidencias_Conteudo (inIncidencia, teDesignacao, teCaminho) VALUES (@inIncidencia, @teDesignacao, @teCaminho)",
                BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
