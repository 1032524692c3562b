using Dal.Agenda;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.GestocSistema;
using System.Collections.Generic;
using System.Web;

namespace Logic.Agenda
{
    /// <summary>
    /// Operações referentes ao controlo de operadores/funcionários.
    /// </summary>
    public class AgendaOperadores_Logic
    {
        /// <summary>
        /// Obtained from the request context at construction, so this class must be created within
        /// a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Agenda/");
        /// <summary>
        /// Built in a field initializer, so each instance reads the connection setting before any
        /// constructor code runs.
        /// </summary>
        private readonly AgendaOperadores_Dal AgendaDevolveOperadoresDal = new AgendaOperadores_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Devolve lista de operadores.
        /// </summary>
        /// <returns></returns>
        public List<tbOperadores_Model> DevolveOperadores()
        {
            // The SQL text is loaded from a file in the Agenda query folder, so renaming that file
            // breaks this call.
            string fich = pastaFicheirosSql + "/AgendaDevolveOperadores.sql";
            List<tbOperadores_Model> lista = AgendaDevolveOperadoresDal.DevolveOperadores(fich);
            return lista;
        } // Fim DevolveOperadores
    } // Fim da classe AgendaOperadores_Logic
}
