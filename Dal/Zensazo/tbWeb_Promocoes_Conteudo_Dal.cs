/*
 * Keeps the content paths attached to promotions in tbWeb_Promocoes_Conteudo. Each row links one
 * path to one promotion code. Lists come from a caller-chosen SQL file, and the write methods use
 * fixed statements.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Promocoes_Conteudo_Dal
    {
        private readonly string con;

        public tbWeb_Promocoes_Conteudo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and promotion 0 filter nothing.
        /// </summary>
        public List<tbWeb_Promocoes_Conteudo_Model> DevolveRegistos(int inCodigo, int inPromocao, string ficheiroSql)
        {
            // No paging is applied, so every matching content row comes back at once.
            return BaseDados.DevolveLista<tbWeb_Promocoes_Conteudo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inPromocao", inPromocao)));
        }

        /// <summary>
        /// The new content's code, or 0 with the database's message (a promotion that does not exist is refused).
        /// </summary>
        public int AdicionaRegisto(tbWeb_Promocoes_Conteudo_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Promocoes_Conteudo (inPromocao, teCaminho) VALUES (@inPromocao, @teCaminho)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Promocoes_Conteudo_Model modelo, out string saiMensagem)
        {
            // inPromocao is rewritten along with the path, so this can also move content to
            // another promotion.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Promocoes_Conteudo SET inPromocao = @inPromocao, teCaminho = @teCaminho WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Conteúdo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, int inPromocao, out string saiMensagem)
        {
            // Both codes must match, so a content code given with the wrong promotion deletes
            // nothing. The missing-row text shows them as code/promotion.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Promocoes_Conteudo WHERE inCodigo = @inCodigo AND inPromocao = @inPromocao",
                BaseDados.Parametros(("inCodigo", inCodigo), ("inPromocao", inPromocao)), out saiMensagem, "Conteúdo inexistente: " + inCodigo + "/" + inPromocao);
        }
    }
}
