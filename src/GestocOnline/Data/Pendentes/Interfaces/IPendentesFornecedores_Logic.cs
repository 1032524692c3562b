/*
 * Contract returning the list of supplier pending records, with no filters.
 */
using Logic.GestocOnline.Model.Pendentes;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    interface IPendentesFornecedores_Logic
    {
        List<PendentesFornecedores_Model> DevolveRegistos();
    }
}
