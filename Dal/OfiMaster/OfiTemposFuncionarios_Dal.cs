/*
 * Reads worked minutes per employee through an SQL file, bounded by a morning window and an
 * afternoon window.
 */
using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiTemposFuncionarios_Dal
    {
        private readonly string con;

        public OfiTemposFuncionarios_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Minutes each employee worked inside the morning and the afternoon windows ("yyyy-MM-dd HH:mm" texts).
        /// </summary>
        public List<OfiTemposFuncionarios_Model> DevolveRegistos(List<string> documentos, int filial, string dataInicioManha, string dataFimManha, string dataInicioTarde, string dataFimTarde, int byCodigoFuncionario, string ficheiroSql)
        {
            // The four window bounds are bound exactly as the texts given, with no parsing or
            // checking here. Document types become one comma-separated text, empty for a null
            // list.
            return BaseDados.DevolveLista<OfiTemposFuncionarios_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("documentos", string.Join(",", documentos ?? new List<string>())), ("filial", filial),
                    ("dataInicioManha", dataInicioManha), ("dataFimManha", dataFimManha), ("dataInicioTarde", dataInicioTarde), ("dataFimTarde", dataFimTarde),
                    ("byCodigoFuncionario", byCodigoFuncionario)));
        }
    }
}
