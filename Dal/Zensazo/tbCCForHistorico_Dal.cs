using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCForHistorico_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbCCForHistorico_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbCCForHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Runs tbCCForHistorico.sql; supplier 0, no types, no dates and branch 0 filter nothing. saiQuery gives back
        /// the SQL that ran; idDocTbFiles, when given, keeps only the documents of that type.
        /// </summary>
        public List<tbCCForHistorico_Model> DevolveRegistos(int inFornecedor, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql, string idDocTbFiles, out string saiQuery)
        {
            saiQuery = BaseDados.LeSql(ficheiroSql);
            return BaseDados.DevolveLista<tbCCForHistorico_Model>(con, saiQuery,
                BaseDados.Parametros(("inFornecedor", inFornecedor), ("tiposDoc", string.Join(",", tiposDoc ?? new List<string>())),
                    ("dataInicio", dataInicio), ("dataFim", dataFim), ("idFilial", idFilial), ("idDocTbFiles", idDocTbFiles ?? ""))
                .Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The code is the highest one plus one, taken in the insert itself.
        /// </summary>
        public bool AdicionaRegisto(tbCCForHistorico_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbCCForHistorico (inCodigo, " + string.Join(", ", Colunas) + ") SELECT COALESCE(MAX(inCodigo), 0) + 1, @" + string.Join(", @", Colunas) + " FROM tbCCForHistorico",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        public int GetMaxInCodigo()
        {
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) FROM tbCCForHistorico"));
        }
    }
}
