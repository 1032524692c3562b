/*
 * Keeps images for vehicle brands, models and series, each with a description and a path. It
 * offers a filtered read from an SQL file, an insert that returns the new code, and a delete by
 * code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Imagens_Dal
    {
        private readonly string con;

        public tbViaturas_Imagens_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 in brand, model or series filters nothing.
        /// </summary>
        public List<tbViaturas_Imagens_Model> DevolveRegistos(int inMarca, int inModelo, int inSerie, string ficheiroSql)
        {
            // The three codes are passed straight through, with no defaulting.
            return BaseDados.DevolveLista<tbViaturas_Imagens_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inMarca", inMarca), ("inModelo", inModelo), ("inSerie", inSerie)));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int InsereRegisto(tbViaturas_Imagens_Model modelo, out string saiMensagem)
        {
            // The bool from EscreveNovo is dropped, so saiId and saiMensagem are the only outcome.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Imagens (inMarca, inModelo, inSerie, teDescricao, teCaminho) VALUES (@inMarca, @inModelo, @inSerie, @teDescricao, @teCaminho)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool ApagaRegisto(tbViaturas_Imagens_Model modelo, out string saiMensagem)
        {
            // Only the model's inCodigo is used by the delete.
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Imagens WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", modelo.inCodigo)),
                out saiMensagem, "Imagem inexistente: " + modelo.inCodigo);
        }
    }
}
