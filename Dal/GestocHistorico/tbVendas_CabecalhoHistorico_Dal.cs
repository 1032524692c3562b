using System.Linq;
using Model.GestocHistorico;

namespace Dal.GestocHistorico
{
    /// <summary>
    /// Copies of sales headers kept when a document is cancelled (database gestochistorico).
    /// </summary>
    public class tbVendas_CabecalhoHistorico_Dal
    {
        private static readonly string[] Colunas = typeof(tbVendas_CabecalhoHistorico_Model).GetProperties().Select(p => p.Name).ToArray();

        private readonly string con;

        public tbVendas_CabecalhoHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The id of the copy; 0 with the database's message when refused.
        /// </summary>
        public int AdicionaRegisto(tbVendas_CabecalhoHistorico_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbVendas_CabecalhoHistorico (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
