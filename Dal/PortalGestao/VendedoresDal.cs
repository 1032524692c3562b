/*
 * Runs the seller analysis query from an SQL file on the connection given at construction. The
 * seller ids and both document lists are each joined into one comma-separated string, e.g. sellers
 * [3, 7] give "3,7", and a null list or CSU document becomes an empty string.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class VendedoresDal
    {
        private readonly string con;

        public VendedoresDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty seller list and family 0 filter nothing.
        /// </summary>
        public List<VendedoresModel> GetAnaliseVendedores(DateTime dataDe, DateTime dataAte, List<int> idVendedor, int idFamilia, List<string> documentosEncomendas, string documentoCSU, List<string> documentosBonus, string ficheiroSql)
        {
            return BaseDados.DevolveLista<VendedoresModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte),
                ("vendedores", string.Join(",", idVendedor ?? new List<int>())), ("inFamilia", idFamilia),
                ("documentosEncomendas", string.Join(",", documentosEncomendas ?? new List<string>())), ("documentoCSU", documentoCSU ?? ""),
                ("documentosBonus", string.Join(",", documentosBonus ?? new List<string>()))));
        }
    }
}
