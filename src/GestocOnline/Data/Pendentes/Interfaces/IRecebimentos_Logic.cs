/*
 * Contract returning one receipts model for a date range and a seller id.
 */
using Logic.GestocOnline.Model.Pendentes;
using System;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    interface IRecebimentos_Logic
    {
        Recebimentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor);
    }
}
