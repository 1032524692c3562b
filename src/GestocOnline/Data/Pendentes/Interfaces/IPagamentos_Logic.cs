/*
 * Contract returning one payments model for a date range and a seller id.
 */
using Logic.GestocOnline.Model.Pendentes;
using System;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    interface IPagamentos_Logic
    {
        Pagamentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor);
    }
}
