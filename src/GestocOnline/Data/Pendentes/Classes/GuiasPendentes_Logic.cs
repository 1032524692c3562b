using Dal.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Pendentes;
using Logic.ZensazoOnline.Translate.Pendentes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.GestocOnline.Data.Pendentes.Classes
{

    /// <summary>
    ///  Classe de logistica que controla o as guias que um cliente tem em aberto
    /// </summary>
    public class GuiasPendentes_Logic : Interfaces.IGuiasPendentes_Logic
    {
        /// <summary>
        /// Avriavel privada para a logistica de Guias pendentes de clientes
        /// </summary>
        private GuiasPendentes_Dal guiasPendentesDal;

        /// <summary>
        /// Logistica que permite consultar as configurações na BD.
        /// </summary>
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// String com o diretorio onde estão guardados os SQL's
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");

        /// <summary>
        /// String contendo a connection string para efetuar as querys
        /// </summary>
        private string con = "";

        /// <summary>
        /// Semicolon separated list of integer codes used to filter delivery notes by state.
        /// </summary>
        string filtroGuias = "";

        /// <summary>
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de clientes pendentes
        /// </summary>
        public GuiasPendentes_Logic()
        {
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            // The filter is read from configuration in both this constructor and the one that only
            // takes a connection string.
            filtroGuias = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_FiltraGuiasEstado").Valor;
            guiasPendentesDal = new GuiasPendentes_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public GuiasPendentes_Logic(string con)
        {
            this.con = con;
            filtroGuias = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_FiltraGuiasEstado").Valor;
            guiasPendentesDal = new GuiasPendentes_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public GuiasPendentes_Logic(string con, string filtroGuias)
        {
            this.con = con;
            // This overload lets the caller supply the filter directly and skips the configuration
            // lookup for it.
            this.filtroGuias = filtroGuias;
            guiasPendentesDal = new GuiasPendentes_Dal(con);
        }

        /// <summary>
        /// Método que pesquisa os registos de acordo com um filtro data inicial, data final, id do cliente e se é para filtrar por faturação EM/NV/FT/etc.
        /// </summary>
        /// <param name="pagina">Número da página que quermos mostrar no grid.</param>
        /// <param name="numeroRegistos">Número de regsitos que queremos mostrar no grid.</param>
        /// <param name="idCliente">Id do Cliente na gestão comercial.</param>
        /// <param name="dataInicio">Data inicial para a pesquisa.</param>
        /// <param name="dataFim">Data final para a pesquisa.</param>
        /// <param name="documentos">Lista de códigos de documentos comerciais que queremos filtrar. (EM, NV, FI)</param>
        /// <param name="vencido">Se é para filtrar os documentos pela data de vencimento(true) ou pela data de emissão(false).</param>
        public List<GuiasPendentes_Model> DevolveRegistos(int pagina, int numeroRegistos, int idCliente, DateTime dataInicio, DateTime dataFim, List<string> documentos, bool vencido)
        {
            List<string> tempTo = new List<string>();

            // Empty parts are dropped so a trailing or doubled semicolon does not produce a code,
            // for example "1;;3;" gives 1 and 3.
            tempTo = filtroGuias.Split(new char[] { ';' }).ToList().Where(x => !String.IsNullOrEmpty(x)).ToList();

            // Every remaining part must be an integer; any other text throws a FormatException
            // here. A null filter throws on Split.
            var listaIntTemp = tempTo.Select(x => int.Parse(x)).ToList();

            string pastaServidor = pastaFicheirosSql + "PendentesGuias.sql";

            var pendentesCliente = Translates.ToLogicObject(guiasPendentesDal.DevolveRegistos(pagina, numeroRegistos, idCliente, dataInicio, dataFim, documentos, vencido, listaIntTemp, pastaServidor));

            return pendentesCliente;
        }
    }
}
