/*
 * Contract for the portal's users, keyed by the Utilizador name. The write methods return their
 * message through ref parameters, while ExisteUtilizador uses out.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    public interface ItbUtilizadores_Dal
    {
        List<tbUtilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador);
        tbUtilizadores_Model DevolveRegistosPorId(string utilizador);
        bool NovoUtilizador(tbUtilizadores_Model utilizador, ref string saiMensagem);
        bool AlteraUtilizador(tbUtilizadores_Model utilizador, ref string saiMensagem);
        /// <summary>
        /// The access date, the warehouse and the terms each have their own update, separate from
        /// AlteraUtilizador.
        /// </summary>
        bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, ref string saiMensagem);
        bool AlteraArmazem(string utilizador, int idArmazem, ref string saiMensagem);
        bool AtualizaTermos(string utilizador, bool termos, ref string saiMensagem);
        bool ApagaUtilizador(string utilizador, ref string saiMensagem);
        bool ExisteUtilizador(string utilizador, out string saiMensagem);
    }
}
