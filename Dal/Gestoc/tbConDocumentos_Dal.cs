using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Gestoc
{
    public class tbConDocumentos_Dal
    {
        private readonly string con;

        public tbConDocumentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty code and number 0 filter nothing.
        /// </summary>
        public List<tbConDocumentos_Model> DevolveRegistos(string teCodigo, int byNumero, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbConDocumentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teCodigo", teCodigo ?? ""), ("byNumero", byNumero)));
        }

        /// <summary>
        /// Saves the document's counter (inNumerador), the one field that the callers set.
        /// </summary>
        public bool AtualizaRegisto(tbConDocumentos_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbConDocumentos SET inNumerador = @inNumerador WHERE teCodigo = @teCodigo AND byNumero = @byNumero",
                BaseDados.Parametros(model), out saiMensagem, "O documento " + model.teCodigo + " nº " + model.byNumero + " não existe.");
        }
    }
}
