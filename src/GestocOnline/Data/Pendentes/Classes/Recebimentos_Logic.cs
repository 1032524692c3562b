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
    public class Recebimentos_Logic : Interfaces.IRecebimentos_Logic
    {
        /// <summary>
        /// Avriavel privada para a logistica de recebimentos de clientes
        /// </summary>
        private Recebimentos_Dal recebimentossDal;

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
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de recebimentos
        /// </summary>
        public Recebimentos_Logic()
        {
            // The connection string is read from configuration once, when the object is created,
            // and then given to the data object.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            recebimentossDal = new Recebimentos_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public Recebimentos_Logic(string con)
        {
            this.con = con;
            recebimentossDal = new Recebimentos_Dal(con);
        }

        /// <summary>
        /// Método que pesquisa os recebimentos de acordo com as datas inicio e fim do filtro e o Id do Vendedor.
        /// </summary>
        /// <param name="dataInicio">A data de inicio dos recebimentos que queremos.</param>
        /// <param name="dataFim">A data de fim dos recebimentos que queremos.</param>
        /// <param name="idVendedor">O Id do vendedor a filtrar.</param>
        /// <returns>Devolve um objeto de Recebimentos_Model com os recebimentos e os respetivos valores</returns>
        public Recebimentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor)
        {
            // The receipts query is read from this SQL file in the server query folder; the file
            // must exist there at run time.
            string pastaServidor = pastaFicheirosSql + "Recebimentos.sql";

            // The receipts for the date range and seller are read by the data layer and converted
            // to the logic model before returning.
            var pendentesCliente = Translates.ToLogicObject(recebimentossDal.DevolveRegistos(dataInicio, dataFim, idVendedor, pastaServidor));

            return pendentesCliente;
        }
    }
}
