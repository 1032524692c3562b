/*
 * Reads and writes rows of tbEntidades_Garantias through the shared BaseDados helpers, each call
 * using the connection string given to the constructor. The read runs SQL loaded from a file the
 * caller names. The insert, update and delete statements are written inline, with parameter values
 * built from the model or from the code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbEntidades_Garantias_Dal
    {
        private readonly string con;

        public tbEntidades_Garantias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 filters nothing.
        /// </summary>
        public List<tbEntidades_Garantias_Model> DevolveRegistos(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbEntidades_Garantias_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        /// <summary>
        /// The new inCodigo, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbEntidades_Garantias_Model modelo, out string saiMensagem)
        {
            // Only teDescricao is inserted. The bool that EscreveNovo returns is not kept, so the
            // caller sees the outcome only through the returned saiId and saiMensagem.
            BaseDados.EscreveNovo(con, "INSERT INTO tbEntidades_Garantias (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbEntidades_Garantias_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbEntidades_Garantias SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Registo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbEntidades_Garantias WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Registo inexistente: " + inCodigo);
        }
    }
}
