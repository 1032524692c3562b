/*
 * Writes a batch of sales line records to the history data layer and refuses an empty batch before
 * any database work. The connection string comes from the Global_ConnectionGestoc configuration
 * record or from the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.GestocHistorico;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.GestocHistorico;

namespace Logic.GestocHistorico
{
    public class tbVendas_LinhasHistorico_Logic
    {
        private tbVendas_LinhasHistorico_Dal tbVendas_LinhasHistoricoDal;
        /// <summary>
        /// This initializer runs before the constructors, so the class can only be built while an
        /// HTTP request is current.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";
        public tbVendas_LinhasHistorico_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

            tbVendas_LinhasHistoricoDal = new tbVendas_LinhasHistorico_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }
        public tbVendas_LinhasHistorico_Logic(string con)
        {
            this.con = con;
            tbVendas_LinhasHistoricoDal = new tbVendas_LinhasHistorico_Dal(con);
        }

        public bool AdicionaLinha(List<tbVendas_LinhasHistorico_Model> modelo, out string saiMensagem)
        {
            // An empty list returns false with a message instead of reaching the data layer, while
            // a null list makes Any throw ArgumentNullException.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return false;
            }
            var retorno = tbVendas_LinhasHistoricoDal.AdicionaRegisto(modelo, out saiMensagem);
            return retorno;
        }
    }
}
