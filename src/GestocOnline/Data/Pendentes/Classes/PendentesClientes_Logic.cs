using Dal.GestocOnline.Data.Pendentes.Classes;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Pendentes;
using Logic.ZensazoOnline.Translate.Pendentes;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    ///  Classe de logistica que controla o as pendentes que um cliente tem em aberto (Guias, Recibos e Valor em Caição)
    /// </summary>
    public class PendentesClientes_Logic : Interfaces.IPendentesClientes_Logic
    {

        /// <summary>
        /// Avriavel privada para a logistica de Globais, onde estão definidas as notas que nãop podem entrar na faturação.
        /// </summary>
        private readonly tbGlobais_Logic globaisLogic;

        /// <summary>
        /// Avriavel privada para a logistica de pendentes de clientes
        /// </summary>
        private PendentesClientes_Dal pendentesClientesDal;

        /// <summary>
        /// String com o diretorio onde estão guardados os SQL's
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");

        /// <summary>
        /// Logistica que permite consultar as configurações na BD.
        /// </summary>
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// String contendo a connection string para efetuar as querys
        /// </summary>
        private string con = "";

        /// <summary>
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de clientes pendentes
        /// </summary>
        public PendentesClientes_Logic()
        {
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            // The globals logic and the data object share the connection string read just above,
            // so the excluded notes come from the same database as the outstanding items.
            globaisLogic = new tbGlobais_Logic(con);
            pendentesClientesDal = new PendentesClientes_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public PendentesClientes_Logic(string con)
        {
            this.con = con;
            globaisLogic = new tbGlobais_Logic(con);
            pendentesClientesDal = new PendentesClientes_Dal(con);
        }

        /// <summary>
        /// Método que devolve as pendentes dos clientes.
        /// </summary>
        /// <returns>Devolve uma lista de PendentesClientes_Model com as pendentes dos clientes</returns>
        public List<PendentesClientes_Model> DevolveRegistos()
        {
            // Both globals records must exist; First throws when either lookup returns nothing.
            // Their values are joined with a semicolon so that the general exclusions and the
            // receipt exclusions form one list.
            string notasNaoContabilizar = globaisLogic.DevolveRegistos("Pendentes;Clientes;Gerais;A").Select(x => x.teValor).First();
            notasNaoContabilizar += ";" + globaisLogic.DevolveRegistos("Pendentes;Clientes;Recibos;A").Select(x => x.teValor).First();
            List<string> tempTo = new List<string>();

            // Empty entries are removed, so an empty record or a trailing semicolon adds no code
            // to the list.
            tempTo = notasNaoContabilizar.Split(new char[] { ';' }).ToList().Where(x => !String.IsNullOrEmpty(x)).ToList();

            string pastaServidor = pastaFicheirosSql + "PendentesClientes.sql";

            var pendentesCliente = Translates.ToLogicObject(pendentesClientesDal.DevolveRegistos(pastaServidor, tempTo));

            return pendentesCliente;
        }

        /// <summary>
        /// Método que devolve as pendentes de um grupo de clientes a partir dos IDs dos clientes na gestão comercial.
        /// </summary>
        /// <param name="listaClientes">Lista dos IDs dos clientes.</param>
        /// <returns>Devolve uma lista de PendentesClientes_Model com as pendentes dos clientes</returns>
        public List<PendentesClientes_Model> GrupoClientes_DevolveRegistos(List<int> listaClientes)
        {
            // Uses the same exclusion list as DevolveRegistos, so both queries leave out the same
            // notes.
            string notasNaoContabilizar = globaisLogic.DevolveRegistos("Pendentes;Clientes;Gerais;A").Select(x => x.teValor).First();
            notasNaoContabilizar += ";" + globaisLogic.DevolveRegistos("Pendentes;Clientes;Recibos;A").Select(x => x.teValor).First();
            List<string> tempTo = new List<string>();

            tempTo = notasNaoContabilizar.Split(new char[] { ';' }).ToList().Where(x => !String.IsNullOrEmpty(x)).ToList();

            string pastaServidor = pastaFicheirosSql + "PendentesGrupoClientes.sql";

            // The grouped query gets the customer ids as a list; what an empty list returns
            // depends on the data layer.
            var pendentesCliente = Translates.ToLogicObject(pendentesClientesDal.GruposCliente_DevolveRegistos(pastaServidor, tempTo, listaClientes));

            return pendentesCliente;
        }
    }
}
