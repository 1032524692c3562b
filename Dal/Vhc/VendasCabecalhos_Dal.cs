using System;
using System.Collections.Generic;
using Model.Vhc;

namespace Dal.Vhc
{
    public class VendasCabecalhos_Dal
    {
        private readonly string con;

        public VendasCabecalhos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The company's (branch's) sales headers issued from dataInicial up to, not including, dataFinal.
        /// </summary>
        public List<VendasCabecalhos_Model> DevolveRegistos(string ficheiroSql, DateTime dataInicial, DateTime dataFinal, int empresa)
        {
            return BaseDados.DevolveLista<VendasCabecalhos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("dataInicial", dataInicial), ("dataFinal", dataFinal), ("empresa", empresa)));
        }
    }
}
