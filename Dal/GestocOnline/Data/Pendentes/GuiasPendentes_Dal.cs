using System;
using System.Collections.Generic;
using Dal.ZensazoOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    /// A client's pending delivery notes, read from the client's pending documents.
    /// </summary>
    public class GuiasPendentes_Dal
    {
        private readonly string con;

        public GuiasPendentes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Only the listed document types; DateTime.MinValue leaves a date open; vencido filters by due date
        /// instead of issue date; a non-empty list of states keeps the notes whose sales header has one of them.
        /// Every row carries the count (total) and the pending sum (acumulado) of all the rows found.
        /// </summary>
        public List<GuiasPendentes_Model> DevolveRegistos(int pagina, int numeroRegistos, int idCliente, DateTime dataInicio, DateTime dataFim, List<string> documentos,
            bool vencido, List<int> estados, string ficheiroSql)
        {
            return BaseDados.DevolveLista<GuiasPendentes_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(
                ("idCliente", idCliente), ("documentos", string.Join(",", documentos ?? new List<string>())), ("vencido", vencido),
                ("dataInicio", dataInicio == DateTime.MinValue ? null : (object)dataInicio.Date),
                ("dataFim", dataFim == DateTime.MinValue ? null : (object)dataFim.Date),
                ("estados", string.Join(",", estados ?? new List<int>()))).Paginacao(pagina, numeroRegistos));
        }
    }
}
