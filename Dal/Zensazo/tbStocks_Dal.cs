/*
 * Reads and writes the stock rows of articles per warehouse, keyed by the pair inArtigo and
 * byArmazem. The insert and update statements are built from the model's property names, which are
 * held once in Colunas, so every property of tbStocks_Model must be a tbStocks column.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbStocks_Dal
    {
        private readonly string con;

        public tbStocks_Dal(string con)
        {
            this.con = con;
        }

        private static readonly string[] Colunas = typeof(tbStocks_Model).GetProperties().Select(p => p.Name).ToArray();

        /// <summary>
        /// The article's stock in every warehouse (byArmazem 0) or in one.
        /// </summary>
        public List<tbStocks_Model> DevolveRegistos(int inArtigo, int byArmazem, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbStocks_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inArtigo", inArtigo), ("byArmazem", byArmazem)));
        }

        public bool NovoRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbStocks (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool AtualizaRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            // Both key columns are left out of the SET and used only in the WHERE; a model with
            // the two keys and one more property P gives 'SET P = @P WHERE inArtigo = @inArtigo
            // AND byArmazem = @byArmazem'.
            return BaseDados.Escreve(con, "UPDATE tbStocks SET " + string.Join(", ", Colunas.Where(c => c != "inArtigo" && c != "byArmazem").Select(c => c + " = @" + c)) +
                " WHERE inArtigo = @inArtigo AND byArmazem = @byArmazem", BaseDados.Parametros(modelo), out saiMensagem,
                "Stock inexistente: artigo " + modelo.inArtigo + ", armazém " + modelo.byArmazem);
        }

        public bool ApagaStocksPeloArtigo(int inArtigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbStocks WHERE inArtigo = @inArtigo", BaseDados.Parametros(("inArtigo", inArtigo)), out saiMensagem);
        }
    }
}
