/*
 * Lists the quantity discounts that belong to one discount.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbDescontos_Quantidade_Dal
    {
        private readonly string con;

        public tbDescontos_Quantidade_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Runs the given SQL file through BaseDados, with idDesconto as its only parameter.
        /// </summary>
        public List<tbDescontos_Quantidade_Model> DevolveRegistos(string ficheiroSql, int idDesconto)
        {
            return BaseDados.DevolveLista<tbDescontos_Quantidade_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idDesconto", idDesconto)));
        }
    }
}
