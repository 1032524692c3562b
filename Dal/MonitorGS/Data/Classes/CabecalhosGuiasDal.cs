using System.Collections.Generic;
using Dal.MonitorGS.Model;

namespace Dal.MonitorGS.Data.Classes
{
    public class CabecalhosGuiasDal
    {
        private readonly string con;

        public CabecalhosGuiasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Headers of the document types given, for one branch (0 for all), with their pieces to collect and collected.
        /// </summary>
        public List<CabecalhosGuiasModel> DevolveGuias(List<string> tiposDocumento, int byFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<CabecalhosGuiasModel>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("tiposDocumento", string.Join(",", tiposDocumento)), ("byFilial", byFilial)));
        }
    }
}
