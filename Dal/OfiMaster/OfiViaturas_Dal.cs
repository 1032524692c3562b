using System;
using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiViaturas_Dal
    {
        private readonly string con;

        public OfiViaturas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The plate's documents of the types given (all for none) in the period, with (incluiEstados) or without the
        /// states given; an empty plate gives every vehicle.
        /// </summary>
        public List<OfiViaturasHistorico_Model> DevolveViaturasHistorico(List<int> estados, bool incluiEstados, List<string> documentos, string matricula, DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            return BaseDados.DevolveLista<OfiViaturasHistorico_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("estados", string.Join(",", estados ?? new List<int>())), ("incluiEstados", incluiEstados),
                    ("documentos", string.Join(",", documentos ?? new List<string>())), ("matricula", matricula ?? ""),
                    ("dataInicio", dataInicio), ("dataFim", dataFim)));
        }
    }
}
