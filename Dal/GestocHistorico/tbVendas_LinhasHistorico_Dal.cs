using System.Collections.Generic;
using System.Linq;
using Model.GestocHistorico;

namespace Dal.GestocHistorico
{
    /// <summary>
    /// Copies of the lines of cancelled sales documents (database gestochistorico).
    /// </summary>
    public class tbVendas_LinhasHistorico_Dal
    {
        /// <summary>
        /// Every column, inCodigo too: the copies keep the ids of the lines they copy.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbVendas_LinhasHistorico_Model).GetProperties().Select(p => p.Name).ToArray();

        private readonly string con;

        public tbVendas_LinhasHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Stops at the first line the database refuses, with its message.
        /// </summary>
        public bool AdicionaRegisto(List<tbVendas_LinhasHistorico_Model> modelo, out string saiMensagem)
        {
            saiMensagem = "";
            foreach (var linha in modelo)
                if (!BaseDados.Escreve(con, "INSERT INTO tbVendas_LinhasHistorico (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                    BaseDados.Parametros(linha), out saiMensagem))
                    return false;
            return true;
        }
    }
}
