using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbVidros_Tipos_Dal
    {
        private readonly string con;

        public tbVidros_Tipos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty code and description filter nothing; the description matches in part.
        /// </summary>
        public List<tbVidros_Tipos_Model> DevolveRegistos(string inCodigo, string teDescricao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbVidros_Tipos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo ?? ""), ("teDescricao", teDescricao ?? "")));
        }
    }
}
