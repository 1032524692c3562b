/*
 * Reads and updates document types of tbCCOutDocumentos: a filtered list through a .sql file, and
 * an update of one type keyed by its code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCOutDocumentos_Dal
    {
        private readonly string con;

        public tbCCOutDocumentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty code or description filters nothing.
        /// </summary>
        public List<tbCCOutDocumentos_Model> DevolveRegistos(string teCodigo, string teDescricao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCCOutDocumentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teCodigo", teCodigo ?? ""), ("teDescricao", teDescricao ?? "")));
        }

        public bool AlteraRegisto(tbCCOutDocumentos_Model model, out string saiMensagem)
        {
            // Only the description, counter, external number and per-branch counters change;
            // teCodigo only picks the row. The last argument is the does-not-exist text for that
            // code.
            return BaseDados.Escreve(con, "UPDATE tbCCOutDocumentos SET teDescricao = @teDescricao, inNumerador = @inNumerador, teNumExterno = @teNumExterno, " +
                "teFiliais_Numeradores = @teFiliais_Numeradores WHERE teCodigo = @teCodigo", BaseDados.Parametros(model), out saiMensagem,
                "O documento " + model.teCodigo + " não existe.");
        }
    }
}
