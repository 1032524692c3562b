/*
 * Returns the weight bands for one shipping method by running tbExpedicao_Tabela.sql through
 * tbExpedicao_Tabela_Dal. tbExpedicoes_Logic uses these bands to price a shipment.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbExpedicao_Tabela_Logic
    {
        /// <summary>
        /// Both fields are initialized on construction, which needs the connection setting and a
        /// current HTTP request.
        /// </summary>
        tbExpedicao_Tabela_Dal tbExpedicaoTabelaDal = new tbExpedicao_Tabela_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        public List<tbExpedicao_Tabela_Model> DevolveRegistos(int byMeio)
        {
            var pesquisa = pastaFicheirosSql + @"tbExpedicao_Tabela.sql";
            return tbExpedicaoTabelaDal.DevolveRegistos(byMeio, pesquisa);
        }
    }
}
