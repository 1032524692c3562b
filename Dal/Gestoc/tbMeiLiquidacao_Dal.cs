/*
 * Reads tbMeiLiquidacao rows through a SQL file filtered by byCodigo and two flags; the flags are
 * bound as given, so a null reaches the query as a null parameter.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbMeiLiquidacao_Dal
    {
        private readonly string con;

        public tbMeiLiquidacao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and null flags filter nothing.
        /// </summary>
        public List<tbMeiLiquidacao_Model> DevolveRegistos(short byCodigo, bool? loFinanceira, bool? loWeb_Ativo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbMeiLiquidacao_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byCodigo", byCodigo), ("loFinanceira", loFinanceira), ("loWeb_Ativo", loWeb_Ativo)));
        }
    }
}
