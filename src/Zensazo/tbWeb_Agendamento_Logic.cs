/*
 * Lists schedules with paging and with filters for id, client, plate and state, and adds, updates
 * or deletes them. All of this goes through a Dal built in the constructor from the configured
 * Global_ConnectionGestoc string or from a connection string supplied by the caller.
 */
using Model.Gestoc;
using Model;
using System.Collections.Generic;
using Logic.Zensazo;

namespace Logic.Zensazo
{
    public class tbWeb_Agendamento_Logic
    {
        private Dal.Gestoc.tbWeb_Agendamento_Dal tbWebAgendamentoDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWeb_Agendamento_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebAgendamentoDal = new Dal.Gestoc.tbWeb_Agendamento_Dal(con);
        }

        public tbWeb_Agendamento_Logic(string con)
        {
            this.con = con;
            tbWebAgendamentoDal = new Dal.Gestoc.tbWeb_Agendamento_Dal(con);
        }

        /// <summary>
        /// The query file is tbWeb_Agendamentos.sql, taken from the request's Querys/Gestoc folder.
        /// The number of pages comes back in totalPaginas.
        /// </summary>
        public List<tbWeb_Agendamento_Model> DevolveRegistos(int Id, int IdCliente, string Matricula, int Estado, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWeb_Agendamentos.sql";
            return tbWebAgendamentoDal.DevolveRegistos(Id, IdCliente, Matricula, Estado, pagina, numeroRegistos, out totalPaginas, ficheiroSql);
        }

        /// <summary>
        /// The insert returns the Dal's int result, while the update and delete return success
        /// flags.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Agendamento_Model modelo, out string saiMensagem)
        {
            return tbWebAgendamentoDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Agendamento_Model modelo, out string saiMensagem)
        {
            return tbWebAgendamentoDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// saiM carries the Dal's message, in the same role that saiMensagem plays in the other
        /// methods.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbWebAgendamentoDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
