/*
 * Contract returning seller totals for a date range, limited to the given document types.
 */
using Logic.GestocOnline.Model.Pendentes;
using System;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    interface ITotaisVendedores_Logic
    {
        TotaisVendedores_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, List<string> tipoDocumentos);
    }
}
