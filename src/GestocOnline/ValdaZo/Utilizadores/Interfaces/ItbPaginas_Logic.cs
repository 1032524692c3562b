/*
 * Contract returning the page records for one user group id.
 */
using Logic.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces
{
    interface ItbPaginas_Logic
    {
        List<Paginas_Model> DevolveRegistos(int idGrupoUtilizador);
    }
}
