using System;
using System.Collections.Generic;

namespace Dal.Tornevan
{
    public class Artigo_Cativo_Dal
    {
        private readonly string con;

        public Artigo_Cativo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The quantity of the reference on the lines of the given document types, in that state, from that warehouse.
        /// </summary>
        public float DevolveQuantidadeEncomendadaArtigoCativo(int idEstadoOrNaoFaturada, List<string> docsOrs, string referencia, int idArmazem, string ficheiroSql)
        {
            return Convert.ToSingle(BaseDados.Escalar(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inEstado", idEstadoOrNaoFaturada), ("tiposDocumento", string.Join(",", docsOrs ?? new List<string>())),
                    ("teReferencia", referencia ?? ""), ("byArmazem", idArmazem))));
        }
    }
}
