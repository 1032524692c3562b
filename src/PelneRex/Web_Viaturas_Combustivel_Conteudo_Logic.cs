/*
 * Reads and inserts Web_Viaturas_Combustivel_Conteudo_Model records through
 * Web_Viaturas_Combustivel_Conteudo_Dal. Reads run tbWeb_Viaturas_Combustivel_Conteudo.sql from
 * ~/Querys/RotaMais/, filtered by inRegisto and inManutencao; inserts hand the model to the Dal
 * directly. The Dal is built once per instance, from a given connection string or from the
 * "Global_ConnectionGestoc" setting.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Web_Viaturas_Combustivel_Conteudo_Logic
    {
        private Web_Viaturas_Combustivel_Conteudo_Dal tbWebViaturasCombustivelConteudoDal;

        /// <summary>
        /// Needs HttpContext.Current at construction, so instances can only be created during an
        /// ASP.NET request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viaturas_Combustivel_Conteudo_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebViaturasCombustivelConteudoDal = new Web_Viaturas_Combustivel_Conteudo_Dal(con);
        }
        public Web_Viaturas_Combustivel_Conteudo_Logic(string con)
        {
            this.con = con;
            tbWebViaturasCombustivelConteudoDal = new Web_Viaturas_Combustivel_Conteudo_Dal(con);
        }

        public List<Web_Viaturas_Combustivel_Conteudo_Model> DevolveRegistos(int inRegisto, int inManutencao)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_Viaturas_Combustivel_Conteudo.sql";
            List<Web_Viaturas_Combustivel_Conteudo_Model> listatbWeb_Viaturas_Combustivel_Conteudo = tbWebViaturasCombustivelConteudoDal.DevolveRegistos(inRegisto, inManutencao, fileNameSql);
            return listatbWeb_Viaturas_Combustivel_Conteudo;
        }

        /// <summary>
        /// The returned integer and message come straight from the Dal.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Combustivel_Conteudo_Model model, out string saiM)
        {
            return tbWebViaturasCombustivelConteudoDal.AdicionaRegisto(model, out saiM);
        }
    }
}
