using System;
using System.Linq;
using Dal.ZensazoOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    /// A seller's clients' documents in a period: what was due, what was paid (on time, late or early) and what is still open.
    /// Seller 0 means every seller.
    /// </summary>
    public class Recebimentos_Dal
    {
        private readonly string con;

        public Recebimentos_Dal(string con)
        {
            this.con = con;
        }

        public Recebimentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Recebimentos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(
                ("dataInicio", dataInicio.Date), ("dataFim", dataFim.Date), ("idVendedor", idVendedor))).FirstOrDefault() ?? new Recebimentos_Model();
        }
    }
}
