/*
 * Inserts one removal record into tbRemocoes, with one column for each public property of the
 * model.
 */
using System.Linq;
using Model.GestocHistorico;

namespace Dal.GestocHistorico
{
    /// <summary>
    /// The record of each cancelled sales document (database gestochistorico).
    /// </summary>
    public class tbRemocoes_Dal
    {
        private static readonly string[] Colunas = typeof(tbRemocoes_Model).GetProperties().Select(p => p.Name).ToArray();

        private readonly string con;

        public tbRemocoes_Dal(string con)
        {
            this.con = con;
        }

        public bool AdicionaRegisto(tbRemocoes_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbRemocoes (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out saiMensagem);
        }
    }
}
