using Dal.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Pendentes;
using Logic.ZensazoOnline.Translate.Pendentes;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.GestocOnline.Data.Pendentes.Classes
{

    /// <summary>
    ///  Classe de logistica para devolver o total de valores realizados pelo vendedor.
    /// </summary>
    public class TotaisVendedores_Logic : Interfaces.ITotaisVendedores_Logic
    {
        /// <summary>
        /// Avriavel privada para a logistica de totais do vendedor
        /// </summary>
        private TotaisVendedores_Dal totaisVendedoresDal;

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
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de totais do vendedor
        /// </summary>
        public TotaisVendedores_Logic()
        {
            // The connection string is read from configuration once, when the object is created,
            // and then given to the data object.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            totaisVendedoresDal = new TotaisVendedores_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public TotaisVendedores_Logic(string con)
        {
            this.con = con;
            totaisVendedoresDal = new TotaisVendedores_Dal(con);
        }

        /// <summary>
        /// Método que pesquisa os totais de acordo com as datas inicio e fim do filtro e os tipos de documentos.
        /// </summary>
        /// <param name="dataInicio">A data de inicio das Guias que queremos.</param>
        /// <param name="dataFim">A data de fim das Guias que queremos.</param>
        /// <param name="tipoDocumentos">Lista dos tipos de documentos para filtrar no SQL. (FI, EF, NV, FR, VD)</param>
        /// <returns>Devolve um objeto de TotaisVendedores_Model com os totais realizados</returns>
        public TotaisVendedores_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, List<string> tipoDocumentos)
        {
            // Document types are passed straight to the data layer, which applies them as the
            // filter in the SQL file.
            string pastaServidor = pastaFicheirosSql + "TotaisVendedores.sql";

            // The totals are read for the date range and document types and converted to the logic
            // model in one step.
            var pendentesCliente = Translates.ToLogicObject(totaisVendedoresDal.DevolveRegistos(dataInicio, dataFim, tipoDocumentos, pastaServidor));

            return pendentesCliente;
        }
    }
}
