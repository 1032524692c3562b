/*
 * Client queries and updates, mostly passed straight to one data-layer object along with the path
 * of tbClientes.sql or tbClientesV2.sql. DevolveRegistosAcumulados does more than forward. It
 * lists clients, then adds pending totals for each one, fetched through the pending-documents and
 * pending-delivery-note helpers on the same connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Data;
using Logic.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.Model.Pendentes;

namespace Logic.Zensazo
{
    public class tbClientes_Logic
    {
        /// <summary>
        /// Falls back to the application base directory when there is no HTTP context, so this
        /// class can be built outside a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + @"Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private tbClientes_Dal tbClientesDal;
        /// <summary>
        /// Kept so DevolveRegistosAcumulados can build its helpers on the same connection string.
        /// </summary>
        private string con = "";
        public tbClientes_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbClientesDal = new tbClientes_Dal(con);
        }
        public tbClientes_Logic(string con)
        {
            this.con = con;
            tbClientesDal = new tbClientes_Dal(con);
        }
        /// <summary>
        /// Calls the shared query with seller filter 0. Note that the public order of pagina,
        /// inativo and numeroRegistos differs from the order the data layer takes.
        /// </summary>
        public List<tbClientes_Model> DevolveRegistos(string designacao, int id, string nif, int? pagina, bool? inativo, int? numeroRegistos, string contacto, string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados)
        {
            string caminho = pastaFicheirosSql + "tbClientes.sql";
            return tbClientesDal.DevolveRegistos(designacao, id, nif, pagina, numeroRegistos, inativo, contacto, campoOrdenacao, teNomeCliente, nifContido, registosAlterados, 0, caminho);
        }
        /// <summary>
        /// The same query as DevolveRegistos, with byVendedor passed as the seller filter.
        /// </summary>
        public List<tbClientes_Model> DevolveRegistosbyVendedor(string designacao, int id, string nif, int? pagina, bool? inativo, int? numeroRegistos, string contacto, string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados, int byVendedor)
        {
            string caminho = pastaFicheirosSql + "tbClientes.sql";
            return tbClientesDal.DevolveRegistos(designacao, id, nif, pagina, numeroRegistos, inativo, contacto, campoOrdenacao, teNomeCliente, nifContido, registosAlterados, byVendedor, caminho);
        }
        /// <summary>
        /// Reads from tbClientesV2.sql and returns the Clientes_Model shape.
        /// </summary>
        public List<Clientes_Model> DevolveRegistosV2(string designacao, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, string contacto, string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados)
        {
            string caminho = pastaFicheirosSql + "tbClientesV2.sql";
            return tbClientesDal.DevolveRegistosV2(designacao, id, nif, pagina, numeroRegistos, inativo, contacto, campoOrdenacao, teNomeCliente, nifContido, registosAlterados, 0, caminho);
        }
        public List<tbClientes_Model> DevolveRegistosDevolucoes(int id, string designacao, string codigoCliente, string nif, int? pagina, int? numeroRegistos, bool? inativo, string campoOrdenacao)
        {
            string caminho = pastaFicheirosSql + "tbClientes.sql";
            return tbClientesDal.DevolveRegistosDevolucoes(id, designacao, codigoCliente, nif, pagina, numeroRegistos, inativo, campoOrdenacao, caminho);
        }

        public Clientes_Model DevolveClienteNome(string nome)
        {
            string caminho = pastaFicheirosSql + "tbClientesV2.sql";
            return tbClientesDal.DevolveClienteNome(nome, caminho);
        }

        /// <summary>
        /// Unlike most members, no SQL file path is passed here.
        /// </summary>
        public ClientesDados DevolveDadosClienteNif(string nif)
        {
            return tbClientesDal.DevolveDadosClientes(nif);
        }

        public bool VerificaExisteSocioTornevan(string entidadeId)
        {
            return tbClientesDal.VerificaExisteSocioTornevan(entidadeId);
        }

        /// <summary>
        /// documentosFa, documentosFr and documentosGuias are ';'-separated lists of document
        /// types. The client list is the same query with empty contact and name, no NIF or
        /// changed-record filters, and idVendedor as the seller.
        /// </summary>
        public List<tbClientes_Model> DevolveRegistosAcumulados(string designacao, int id, string nif, int? pagina, bool? inativo, int idFilial,int? numeroRegistos, string campoOrdenacao, string documentosFa, string documentosFr, string documentosGuias, bool vencido, int idVendedor)
        {
            string caminho = pastaFicheirosSql + "tbClientes.sql";
            List<tbClientes_Model> clientes = tbClientesDal.DevolveRegistos(designacao, id, nif, pagina, numeroRegistos, inativo, "", campoOrdenacao, "", null, null, idVendedor, caminho);
            tbCCCliPendentes_Logic tbCCCliPendentesLogic = new tbCCCliPendentes_Logic(con);
            GuiasPendentes_Logic guiasPendentesLogic = new GuiasPendentes_Logic(con);
            List<tbCCCliPendentesAcumulados_Model> listaPendentesFA = new List<tbCCCliPendentesAcumulados_Model>();
            List<tbCCCliPendentesAcumulados_Model> listaPendentesFR = new List<tbCCCliPendentesAcumulados_Model>();
            if (clientes.Any())
            {
                listaPendentesFA = tbCCCliPendentesLogic.DevolveAcumulados(clientes.Select(x => x.inCodigo).ToList(), documentosFa.Split(';').Where(x => !String.IsNullOrEmpty(x)).ToList(), vencido, idFilial);
                listaPendentesFR = tbCCCliPendentesLogic.DevolveAcumulados(clientes.Select(x => x.inCodigo).ToList(), documentosFr.Split(';').Where(x => !String.IsNullOrEmpty(x)).ToList(), vencido, idFilial);
            }
            foreach (var cliente in clientes)
            {
                // Each client gets its own query. Here the split list keeps empty entries, so
                // "FA;" passes "FA" and an empty string. The first result's TotalAcumulado is
                // taken, so the helper must return at least one row.
                cliente.nmAcumuladoFa = tbCCCliPendentesLogic.DevolveAcumulados(new List<int> { cliente.inCodigo }, documentosFa.Split(';').ToList(), vencido, idFilial).First().TotalAcumulado;
                cliente.nmAcumuladoFr = tbCCCliPendentesLogic.DevolveAcumulados(new List<int> { cliente.inCodigo }, documentosFr.Split(';').ToList(), vencido, idFilial).First().TotalAcumulado;
                // Asks for page 1 of 10 with DateTime.MinValue as both dates. The client's guide
                // total is the first row's Acumulado, or 0 when no rows come back.
                List<GuiasPendentes_Model> listaGuias = guiasPendentesLogic.DevolveRegistos(1, 10, cliente.inCodigo, DateTime.MinValue, DateTime.MinValue, documentosGuias.Split(';').Where(x => !String.IsNullOrEmpty(x)).ToList(), vencido);
                cliente.nmAcumuladoGuias = listaGuias.Any() ? listaGuias.First().Acumulado : 0;
            }
            return clientes;
        }

        /// <summary>
        /// Returns the data layer's int result, with its message in saiMensagem.
        /// </summary>
        public int NovoCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            return tbClientesDal.NovoCliente(modelo, out saiMensagem);
        }

        public bool AtualizaCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            return tbClientesDal.AtualizaCliente(modelo, out saiMensagem);
        }

        public bool AtualizaCliente_Zensazo(tbClientes_Model modelo, out string saiMensagem)
        {
            return tbClientesDal.AtualizaCliente_Zensazo(modelo, out saiMensagem);
        }

        public bool ApagaCliente(int codigo, out string saiMensagem)
        {
            return tbClientesDal.ApagaCliente(codigo, out saiMensagem);
        }

        public Clientes_Model DevolveClienteEntidadeIdTornevan(string entidadeId)
        {
            string caminho = pastaFicheirosSql + "tbClientesV2.sql";
            return tbClientesDal.DevolveClienteEntidadeIdTornevan(entidadeId, caminho);
        }

        /// <summary>
        /// All entity ids go to the data layer in one call, along with the tbClientesV2.sql path.
        /// </summary>
        public List<Clientes_Model> DevolveClientesEntidadeIdTornevan(List<string> listaIdsEntidade)
        {
            string caminho = pastaFicheirosSql + "tbClientesV2.sql";
            return tbClientesDal.DevolveClientesEntidadeIdTornevan(listaIdsEntidade, caminho);
        }
    }
}
