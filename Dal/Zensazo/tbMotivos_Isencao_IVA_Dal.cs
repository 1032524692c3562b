/*
 * Lists VAT exemption reasons from a caller-named SQL file, filtering by inCodigo and by the text
 * code teCodigo. A null code is sent as an empty string so it matches the no-filter value.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbMotivos_Isencao_IVA_Dal
    {
        private readonly string con;

        public tbMotivos_Isencao_IVA_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo 0 and an empty exemption code (M01...) filter nothing.
        /// </summary>
        public List<tbMotivos_Isencao_IVA_Model> DevolveRegistos(int inCodigo, string teCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbMotivos_Isencao_IVA_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teCodigo", teCodigo ?? "")));
        }
    }
}
