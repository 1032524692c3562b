using Dal.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Pendentes;
using Logic.ZensazoOnline.Translate.Pendentes;
using System.Collections.Generic;
using System.Web;

namespace Logic.GestocOnline.Data.Pendentes.Classes
{

    /// <summary>
    ///  Classe de logistica que controla o as pendentes que um fornecedor tem em aberto (Guias, Recibos e Valor em Caição)
    /// </summary>
    public class PendentesFornecedores_Logic : Interfaces.IPendentesFornecedores_Logic
    {

        /// <summary>
        /// Avriavel privada para a logistica de pendentes de fornecedores
        /// </summary>
        private PendentesFornecedores_Dal pendentesFornecedoressDal;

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
        /// Construtor vazio que permite efetuar todas as operações de logistica na tabela de fornecedores pendentes
        /// </summary>
        public PendentesFornecedores_Logic()
        {
            // The supplier query needs only the connection string; unlike the customer side, no
            // exclusion list is loaded.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            pendentesFornecedoressDal = new PendentesFornecedores_Dal(con);
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de configuração na tabela de configurações
        /// </summary>
        /// <param name="con">Connection string</param>
        public PendentesFornecedores_Logic(string con)
        {
            this.con = con;
            pendentesFornecedoressDal = new PendentesFornecedores_Dal(con);
        }

        /// <summary>
        /// Método que devolve as pendentes dos fornecedores.
        /// </summary>
        /// <returns>Devolve uma lista de PendentesFornecedores_Model com as pendentes dos fornecedores</returns>
        public List<PendentesFornecedores_Model> DevolveRegistos()
        {

            // The supplier SQL file must exist in the server query folder; it is read by the data
            // layer when the query runs.
            string pastaServidor = pastaFicheirosSql + "PendentesFornecedores.sql";

            var pendentesFornecedor = Translates.ToLogicObject(pendentesFornecedoressDal.DevolveRegistos(pastaServidor));

            return pendentesFornecedor;
        }
    }
}
