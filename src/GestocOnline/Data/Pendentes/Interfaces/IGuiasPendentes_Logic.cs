/*
 * Declares one paged query over a customer's records between two dates, filtered by document types
 * and a vencido flag, returning GuiasPendentes_Model rows.
 */
using Logic.GestocOnline.Model.Pendentes;
using System;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Pendentes.Interfaces
{
    /// <summary>
    /// Pending delivery notes of a customer.
    /// </summary>
    interface IGuiasPendentes_Logic
    {
        List<GuiasPendentes_Model> DevolveRegistos(int pagina, int numeroRegistos, int idCliente, DateTime dataInicio, DateTime dataFim, List<string> documentos, bool vencido);
    }
}
