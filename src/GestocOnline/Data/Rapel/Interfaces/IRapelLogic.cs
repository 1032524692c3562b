/*
 * Contract for reading rapel records of an entity within a date range, and a paged detail list for
 * one rapel and one customer.
 */
using Logic.GestocOnline.Model.Rapel;
using System;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Rapel.Interfaces
{
    interface IRapelLogic
    {
        List<RapelModel> DevolveRegistos(int inEntidade, string teEntidadeTipo, DateTime dataInicio, DateTime dataFim);
        List<RapelDetaheModel> DevolveRegistosDetalhados(int idRapel, int idCliente, int pagina, int nRegistos);
    }
}
