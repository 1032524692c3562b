using Dal.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Pendentes;
using Logic.ZensazoOnline.Translate.Pendentes;
using System;
using System.Web;

namespace Logic.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    ///  Classe de logistica que controla o os recibos que um cliente tem em aberto
    /// </summary>
    public class Pagamentos_Logic : Interfaces.IPagamentos_Logic
    {
        /// <summary>
        /// Avriavel privada para a logistica de pagamentos de clientes
        /// </summary>
        private Pagamentos_Dal pagamentosDal;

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
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de pagamentos
        /// </summary>
        public Pagamentos_Logic()
        {
            // The connection string comes from the "Global_ConnectionGestoc" configuration record,
            // and the data object is built right after so it uses that same value.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            pagamentosDal = new Pagamentos_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public Pagamentos_Logic(string con)
        {
            // The given connection string is stored and handed to the data object without any
            // check.
            this.con = con;
            pagamentosDal = new Pagamentos_Dal(con);
        }

        /// <summary>
        /// Método que pesquisa os pagamentos de acordo com as datas inicio e fim do filtro e o Id do Vendedor.
        /// </summary>
        /// <param name="dataInicio">A data de inicio dos pagamentos que queremos.</param>
        /// <param name="dataFim">A data de fim dos pagamentos que queremos.</param>
        /// <param name="idVendedor">O Id do vendedor a filtrar.</param>
        /// <returns>Devolve um objeto de Pagamentos_Model com os pagamentos e os respetivos valores</returns>
        public Pagamentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor)
        {
            // The payments query is read from this SQL file in the server query folder; the file
            // must exist there at run time.
            string pastaServidor = pastaFicheirosSql + "Pagamentos.sql";

            // The data layer runs the query for the date range and seller, and the result is
            // converted to the logic model before it is returned.
            var pendentesCliente = Translates.ToLogicObject(pagamentosDal.DevolveRegistos(dataInicio, dataFim, idVendedor, pastaServidor));

            return pendentesCliente;
        }
    }
}
