/*
 * Contract for a user's access log: paged reads for a username, and recording one login entry.
 */
using Logic.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces
{
    interface ItbUtilizadoresHistoricoAcessos_Logic
    {
        List<UtilizadoresHistoricoAcesso_Model> DevolveRegistos(int numeroPagina, int numeroRegistos, string utilizador);
        bool NovoLogLogin(UtilizadoresHistoricoAcesso_Model logLogin, out string saiMensagem);
    }
}
