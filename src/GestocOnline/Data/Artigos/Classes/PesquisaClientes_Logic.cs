/*
 * Lists and records client searches in the Gestoc Online database. Listing pairs its filters with
 * the tbPesquisasClientes.sql file. Recording first fills in the client name from the client
 * table, then converts the model for the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Artigos.Classes;
using Logic.GestocOnline.Data.Artigos.Interfaces;
using Logic.GestocOnline.Model.Artigos;
using Logic.GestocOnline.Translate.Artigos;

namespace Logic.GestocOnline.Data.Artigos.Classes
{
    public class PesquisaClientes_Logic : IPesquisaClientes_Logic
    {
        /// <summary>
        /// Built in the field initializer from the Global_ConnectionGestocOnline setting, and the
        /// class has no constructor that takes another connection.
        /// </summary>
        private tbPesquisasClientes_Dal tbPesquisasClientes = new tbPesquisasClientes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");
        public List<PesquisasClientes_Model> DevolveRegistos(int pagina, int numeroRegistos, string utilizador, string nomeCliente, string termoPesquisa, DateTime dataInicio, DateTime dataFim)
        {
            var pasta = pastaFicheirosSql + "tbPesquisasClientes.sql";
            return Translates.ToLogicObject(tbPesquisasClientes.DevolveRegistos(pagina, numeroRegistos, utilizador, nomeCliente, termoPesquisa, dataInicio, dataFim, pasta));
        }

        public bool AdicionaRegisto(PesquisasClientes_Model modelo, out string saiMensagem)
        {
            // Only ids above 1 trigger the lookup, so for 0 or 1 the name already on the model is
            // kept.
            if (modelo.IdCliente > 1)
            {
                var clienteLogic = new Logic.Zensazo.tbClientes_Logic();
                var cliente = clienteLogic.DevolveRegistos(String.Empty, modelo.IdCliente, String.Empty, null, null, null, null, String.Empty, String.Empty, null, null);
                // The first match supplies the name, and with no match the name is cleared to an
                // empty string.
                if (cliente.Any()) modelo.NomeCliente = cliente.First().teNome;
                else modelo.NomeCliente = "";
            }
            return tbPesquisasClientes.AdicionaRegisto(Translates.ToDalObject(modelo), out saiMensagem);
        }
    }
}
