/*
 * Reads brand discount rows through a SQL file, filtered by code and brand, with paging.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbMarcas_Descontos_Dal
    {
        private readonly string con;

        public tbMarcas_Descontos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Brand 0 and an empty code filter nothing; the code matches whole unless teCodigoContido.
        /// </summary>
        public List<tbMarcas_Descontos_Model> DevolveRegistos(string teCodigo, int inMarca, int? pagina, int? numeroRegistos, bool? teCodigoContido, string ficheiroSql)
        {
            // GetValueOrDefault turns a null teCodigoContido into false, so unless the caller asks
            // for a partial match the code must match whole.
            return BaseDados.DevolveLista<tbMarcas_Descontos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teCodigo", teCodigo ?? ""), ("inMarca", inMarca), ("teCodigoContido", teCodigoContido.GetValueOrDefault())).Paginacao(pagina, numeroRegistos));
        }
    }
}
