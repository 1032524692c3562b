/*
 * Contract returning guide headers of the given document types for one byFilial value.
 */
using Logic.MonitorGuias.Model;
using System.Collections.Generic;

namespace Logic.MonitorGuias.Data.Interfaces
{
    interface ICabecalhosGuiasLogic
    {
        List<CabecalhosGuiasModel> DevolveRegistos(List<string> tiposDocumento, int byFilial);
    }
}
