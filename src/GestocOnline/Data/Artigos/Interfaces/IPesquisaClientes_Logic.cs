/*
 * Contract for paged reads of customer search records, filtered by user, customer name, term and
 * date range, and for adding one record.
 */
using Logic.GestocOnline.Model.Artigos;
using System;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Artigos.Interfaces
{
    interface IPesquisaClientes_Logic
    {
        List<PesquisasClientes_Model> DevolveRegistos(int pagina, int numeroRegistos, string utilizador, string nomeCliente, string termoPesquisa, DateTime dataInicio, DateTime dataFim);
        bool AdicionaRegisto(PesquisasClientes_Model modelo, out string saiMensagem);
    }
}
