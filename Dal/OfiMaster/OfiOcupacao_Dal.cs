using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiOcupacao_Dal
    {
        private readonly string con;

        public OfiOcupacao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// One occupation, or every one for 0.
        /// </summary>
        public List<OfiOcupacao_Model> DevolveOcupacao(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<OfiOcupacao_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        /// <summary>
        /// The employee's latest time record with its occupation.
        /// </summary>
        public List<OfiUltimaOcupacao> DevolveRegistos(int funcionario, string ficheiroSql)
        {
            return BaseDados.DevolveLista<OfiUltimaOcupacao>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("funcionario", funcionario)));
        }
    }
}
