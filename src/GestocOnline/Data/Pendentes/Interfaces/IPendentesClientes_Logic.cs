/*
 * Contract returning the list of customer pending records, with no filters.
 */
using Logic.GestocOnline.Model.Pendentes;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    interface IPendentesClientes_Logic
    {
        List<PendentesClientes_Model> DevolveRegistos();
    }
}
