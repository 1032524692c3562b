using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbEquivalencias_Internas_Dal
    {
        private readonly string con;

        public tbEquivalencias_Internas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The article's equivalents, as written for it.
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistos(int idArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbEquivalencias_Internas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idArtigo", idArtigo), ("ambosSentidos", false)));
        }

        /// <summary>
        /// Also the articles that name this one as their equivalent, each as the other side (inComponente).
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistosV2(int idArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbEquivalencias_Internas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idArtigo", idArtigo), ("ambosSentidos", true)));
        }
    }
}
