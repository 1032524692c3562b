/*
 * Contract for user groups: list by id and entity type id, then create, change, delete and
 * existence check. Each of these returns success with a message.
 */
using Logic.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces
{
    interface ItbGruposUtilizadores_Logic
    {
        List<GruposUtilizadores_Model> DevolveRegistos(int id, int idTipoEntidade);
        bool NovoGrupoUtilizador(GruposUtilizadores_Model grupoUtilizador, out string saiMensagem);
        bool AlteraGrupoUtilizador(GruposUtilizadores_Model grupoUtilizador, out string saiMensagem);
        bool ApagaGrupoUtilizador(int id, out string saiMensagem);
        bool ExisteGrupoUtilizador(int id, out string saiMensagem);
    }
}
