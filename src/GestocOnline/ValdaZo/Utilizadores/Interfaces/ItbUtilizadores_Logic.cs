/*
 * Contract for user accounts keyed by username: list by group, fetch one, create, change and
 * delete. It also covers an existence check and updates to last access date, warehouse and terms
 * flag, each returning success with a message.
 */
using Logic.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces
{
    public interface ItbUtilizadores_Logic
    {
        List<Utilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador);
        Utilizadores_Model DevolveRegistoPorId(string utilizador);
        bool NovoUtilizador(Utilizadores_Model utilizador, out string saiMensagem);
        bool AlteraUtilizador(Utilizadores_Model utilizador, out string saiMensagem);
        bool AlteraUltimaDataAcesso(string utilizador, System.DateTime ultimoAcesso, out string saiMensagem);
        bool AlteraArmazem(string utilizador, int idArmazem, out string saiMensagem);
        bool AlteraTermos(string utilizador, bool termos, out string saiMensagem);
        bool ApagaUtilizador(string utilizador, out string saiMensagem);
        bool ExisteUtilizador(string utilizador, out string saiMensagem);
        /// <summary>
        /// Checks a username and password together with the external IP, and on success outputs the
        /// matching user model.
        /// </summary>
        bool ValidaLogin(string utilizador, string password, string ipExterno, out Utilizadores_Model utilizadorModel);
    }
}
